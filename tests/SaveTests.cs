/*
 * Checks that SaveLoadObjectState writes each saved object's data to PlayerPrefs, under keys built
 * from its UID, when saveAllAndClean runs, and that the next load of the level restores that data.
 * RegisterRoom rebuilds the same room on every load. Only PlayerPrefs carries state from one load
 * to the next. Swapping the object's name under the same UID tests the check that refuses a saved
 * entry belonging to another object.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : MenuTestBase
    {
        /// <summary>
        /// Host runs this builder each time "Room" loads, so every load makes a fresh crate with
        /// UID 12. Calling it again replaces the builder, which the second test uses to put a
        /// Barrel under the same UID.
        /// </summary>
        static void RegisterRoom(string crateName)
        {
            Host.RegisterLevel("Room", () =>
            {
                new GameObject("_SaveLoad").AddComponent<SaveLoadObjectState>();
                GameObject crate = new GameObject(crateName);
                crate.AddComponent<SaveThisObject>().myUID = "12";
                crate.AddComponent<position_save>();
            });
        }

        [Fact]
        public void AnObjectsStateIsSavedOnLeavingAndComesBackOnTheNextLoad()
        {
            Boot();
            RegisterRoom("Crate");
            Host.LoadLevel("Room");
            GameObject.Find("Crate").transform.position = new Vector3(3, 4, 0);
            SaveLoadObjectState.saveAllAndClean(true);
            Assert.Equal("3|4|0", PlayerPrefs.GetString("pl_0_obj12"));
            // The type key holds the object's names and the level name. A reload compares it
            // against the object now carrying UID 12.
            Assert.Equal("Crate>Crate>Room", PlayerPrefs.GetString("pl_0_objType12"));

            // A second load of the same room reads the position back from pl_0_obj12 and moves the
            // new crate to it.
            Host.LoadLevel("Room");
            Assert.Equal(new Vector3(3, 4, 0), GameObject.Find("Crate").transform.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnotherObjectUnderTheSameIdIsRefused()
        {
            Boot();
            RegisterRoom("Crate");
            Host.LoadLevel("Room");
            GameObject.Find("Crate").transform.position = new Vector3(3, 4, 0);
            SaveLoadObjectState.saveAllAndClean(true);

            RegisterRoom("Barrel");
            Host.LoadLevel("Room");
            // The Barrel's type does not match the stored "Crate>Crate>Room", so its position
            // stays at zero, an error is logged and the saved entry is kept.
            Assert.Equal(Vector3.zero, GameObject.Find("Barrel").transform.position);
            Assert.Contains(Host.Errors, e => e.StartsWith("Found key UID [12] that doesn't match."));
            Assert.Equal("3|4|0", PlayerPrefs.GetString("pl_0_obj12"));
        }

        [Fact]
        public void AnObjectLeftInactiveStaysInactiveOnTheNextLoad()
        {
            Boot();
            Host.RegisterLevel("Room", () =>
            {
                new GameObject("_SaveLoad").AddComponent<SaveLoadObjectState>();
                GameObject gate = new GameObject("Gate");
                gate.AddComponent<SaveThisObject>().myUID = "30";
                gate.AddComponent<active_save>();
            });
            Host.LoadLevel("Room");
            GameObject.Find("Gate").SetActive(false);
            SaveLoadObjectState.saveAllAndClean(true);
            Assert.Equal("n", PlayerPrefs.GetString("pl_0_obj30"));

            Host.LoadLevel("Room");
            // GameObject.Find never returns inactive objects, so null here means the gate came
            // back inactive.
            Assert.Null(GameObject.Find("Gate"));
        }
    }
}
