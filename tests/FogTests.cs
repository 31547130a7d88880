/*
 * Checks that a fog tile clears when the camera's followed body walks into it, and that a saved
 * visit makes the reloaded room show the tile as remembered rather than unexplored. The registered
 * level builds the whole room on every load, so only the saved preferences carry the visit over to
 * the second load.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FogTests : MenuTestBase
    {
        /// <summary>A room with one fog tile and the followed body, as the player's form is.</summary>
        static void RegisterRoom()
        {
            Host.RegisterLevel("Room", () =>
            {
                new GameObject("_SaveLoad").AddComponent<SaveLoadObjectState>();
                new GameObject("_FogOfWar").AddComponent<WW_ManageFogOfWar>();
                GameObject tile = new GameObject("Fog");
                tile.transform.position = new Vector3(10, 0, 0);
                FogOfWar_element fog = tile.AddComponent<FogOfWar_element>();
                fog.size = new Vector3(4, 4, 0);
                fog.slcdSprite = tile.AddComponent<tk2dSlicedSprite>();
                // The UID "40" becomes part of the preference key that the visit is saved under,
                // which is read back below as "pl_0_obj40".
                tile.AddComponent<SaveThisObject>().myUID = "40";
                tile.AddComponent<fog_of_war_save>();
                GameObject body = new GameObject("Body");
                body.AddComponent<BoxCollider>();
                // The body reaches the fog check only through MyCamera.objectToFollow, so moving
                // it is what the check sees.
                MyCamera.objectToFollow = body;
            });
        }

        [Fact]
        public void FogClearsWhereTheBodyGoesAndIsRememberedAfterLeaving()
        {
            Boot();
            RegisterRoom();
            Host.LoadLevel("Room");
            Host.Step();
            FogOfWar_element fog = GameObject.Find("Fog").GetComponent<FogOfWar_element>();
            Assert.Equal("fog_of_war-l-r-t-b", fog.slcdSprite.spriteName);
            Assert.Equal(1f, fog.slcdSprite.color.a);

            // Placing the body at the tile's own centre, x 10, puts it well inside the 4 by 4
            // area, and a second of play lets the check run and hide the tile.
            GameObject.Find("Body").transform.position = new Vector3(10, 0, 0);
            Host.Advance(1);
            Assert.False(fog.gameObject.activeSelf);
            SaveLoadObjectState.saveAllAndClean(true);
            Assert.Equal("visited", PlayerPrefs.GetString("pl_0_obj40"));

            Host.LoadLevel("Room");
            Host.Step();
            // On the fresh load the visited tile comes back at alpha 0.7 instead of the unexplored
            // 1, compared to three decimals.
            Assert.Equal(0.7f, GameObject.Find("Fog").GetComponent<FogOfWar_element>().slcdSprite.color.a, 3);
            Assert.Empty(Host.Errors);
        }
    }
}
