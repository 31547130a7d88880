using UnityEngine;

using System;

[Serializable]
public class Ch1_scr2_marcus2 : MonoBehaviour
{
    public GameObject endWall;

    public Ch1_scr2_marcus1 marcusTrigger;

    #region NEW RAYCAST
    // MARCUS SPEED and COLLIDION
    private float marcusSpeed = 0.65f;
    /// <summary>
    /// Player hit at this distance or nearer counts as caught; farther keeps the ghost moving.
    /// </summary>
    private float marcusNearSensitivity = 0.6f;

    public LayerMask marcusHitMask;
    #endregion NEW RAYCAST

    // shared field
    public bool disableOnStart = true;

    public bool stopMarcus = false; // marcus stops on this value

    // local
    private bool elanaRanNowFadeOut = false;

    public virtual void Start()
    {
        if (disableOnStart)
            this.gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        if (SavedSettings.IsGamePaused)
            return;

        if (stopMarcus || elanaRanNowFadeOut)
            return;

        // emergency stop when Elena dies

        #region EXPERIMENTAL RAYCAST (move to blockingRaycastDistance) - from left to right
        bool someoneInMyWay = false; // sensor feedback to set proper speed (if nobody is here, move faster)
        // Rays point right along +x, so the ghost is always expected to start left of the player.
        Vector3 directVec = new Vector3(1, 0, 0); // monster is on the left now (mugcham and sobujcham both)

        // Two rays at different heights, so the player is found whether high or low relative to
        // the ghost.
        Ray checkPlayerRay = new Ray(this.gameObject.transform.position + new Vector3(0, 0.95f, 0), directVec * 15.0f); // left to right
        Ray checkPlayerRay2 = new Ray(this.gameObject.transform.position + new Vector3(0, -0.2f, 0), directVec * 15.0f); // left to right
        RaycastHit hit;
        
        Debug.DrawRay(this.gameObject.transform.position + new Vector3(0, 0.95f, 0), directVec * 15.0f, Color.green);
        Debug.DrawRay(this.gameObject.transform.position + new Vector3(0, -0.2f, 0), directVec * 15.0f, Color.green);

        // PLAYER IN LEFTRAY IS TOO NEAR - STOP
        if (Physics.Raycast(checkPlayerRay, out hit, 15.0f, marcusHitMask.value) &&
            hit.collider.gameObject == Player.humanFormObject)
            someoneInMyWay = true;

        // The second ray only runs if the first missed, so hit keeps the one that found the
        // player.
        if (!someoneInMyWay && Physics.Raycast(checkPlayerRay2, out hit, 15.0f, marcusHitMask.value) &&
            hit.collider.gameObject == Player.humanFormObject)
            someoneInMyWay = true;

        float localMarcusSpeed = this.marcusSpeed;

        if (someoneInMyWay || elanaRanNowFadeOut)
        {
            // PLAYER IN LEFTRAY
            Debug.DrawRay(this.gameObject.transform.position + new Vector3(0, 0.95f, 0), directVec * 15.0f, Color.red);
            Debug.DrawRay(this.gameObject.transform.position + new Vector3(0, -0.2f, 0), directVec * 15.0f, Color.red);

            // PLAYER IN LEFTRAY IS TOO NEAR - STOP
            if (hit.distance <= marcusNearSensitivity && !elanaRanNowFadeOut)
            {
                Debug.Log(":MONSTER Marcus caught Elena..", marcusTrigger.gameObject);
                marcusTrigger.marcusCaughtMe();

                stopMarcus = true; // stop marcus here..
                return; // finish trigger, marcus won't move over edges after
            }
            else // proper speed acoording to distance
            {
                // Speed grows with distance: at 5 units, 5 / (11 * 0.65) ≈ 0.70 units per second;
                // the ghost catches up slowly when near and faster when far.
                localMarcusSpeed = hit.distance / (11 * marcusSpeed);

                // Limited to 0.02 units per second at the low end so the ghost never stands still;
                // values over 8 become 68.
                if (localMarcusSpeed < 0.02f)
                    localMarcusSpeed = 0.02f;
                else if (localMarcusSpeed > 8)
                    localMarcusSpeed = 68;
            }
        }
        else // nobody in my way, marcus moves faster..
        {
            Debug.DrawRay(this.gameObject.transform.position, directVec * 15.0f, Color.yellow);
        }

        // change music to escape mood
        if (Player.humanFormObject.transform.position.y > -1 && !elanaRanNowFadeOut)
        {
            elanaRanNowFadeOut = true;
            StartCoroutine(marcusTrigger.elenaRanAway());

            GameObject theMusicManagerObj = GameObject.FindGameObjectWithTag("MusicManager");
            if (theMusicManagerObj)
            {
                MusicManager theMusicManager = (MusicManager)theMusicManagerObj.GetComponent(typeof(MusicManager));
                theMusicManager.ChangeArrangement(0, true);
            }
        }
        else if((!someoneInMyWay || hit.distance >= marcusNearSensitivity) && !elanaRanNowFadeOut) // move
        {
            // MARCUS MOVES
            transform.position = new Vector3(transform.position.x + Time.deltaTime * localMarcusSpeed, transform.position.y, transform.position.z);
        }
        else if (elanaRanNowFadeOut) // elena is gone - move a bit slower..
        {
            // MARCUS MOVES
            transform.position = new Vector3(transform.position.x + Time.deltaTime * 0.25f, transform.position.y, transform.position.z);
        }
        #endregion EXPERIMENTAL RAYCAST (move to blockingRaycastDistance)
    } // end update
} // end class
