/*
 * Spawns extra exit ladders, walkways and lights for whichever moon scene is loaded and destroys
 * them once none is. Each FixedUpdate retries queued ladders, strips children from pieces under
 * the root ladder, then checks loaded scenes by name. A match goes to CheckForLoad, which builds
 * that moon's additions once through LoadLevelAdditives; no match goes to CheckForUnload, which
 * destroys everything in AddedLadders. LoadedScene is the shared state, with 0 meaning nothing is
 * built, and ladders wait in LadderQueue until the ship's OutsideShipRoom exists to clone from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FireExitLadders;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FireExitLadders.Plugin
{
    public class ladderMonoBehavior : MonoBehaviour
    {

        /// <summary>
        /// Trigger of the current root ladder; segments are parented to its parent, so an index-0
        /// creation must set it before any segment is made.
        /// </summary>
        GameObject MainTrigger;
        /// <summary>
        /// Scene id 1 to 8 of the moon whose additions are built, or 0 when nothing is;
        /// CheckForLoad and CheckForUnload both test it.
        /// </summary>
        int LoadedScene = 0;

        /// <summary>
        /// Every spawned root ladder, segment, walkway, rail lining and light, destroyed together
        /// on unload.
        /// </summary>
        List<GameObject> AddedLadders = new List<GameObject>();
        /// <summary>
        /// Ladders waiting for OutsideShipRoom to exist, retried each step in list order.
        /// </summary>
        List<LadderDetails> LadderQueue = new List<LadderDetails>();

        public bool FoundALevelScene = false;

        void FixedUpdate()
        {
            //Set magic numbers
            int scenecount = SceneManager.sceneCount;
            // Cleared each step and set again by any loaded moon scene; staying false runs the
            // unload check.
            FoundALevelScene = false;

            //Ladder creation
            for (int x = 0; x < LadderQueue.Count; x++)
            {
                // Removing the current entry shifts the next one into slot x, which this pass then
                // skips; e.g. a queue of indices 0,1,2,3 creates 0 and 2 on one step, 1 on the
                // next and 3 on the third, so the root still comes first.
                if(CreateNewLadder(LadderQueue[x], LadderQueue[x].index))
                {
                    LadderQueue.Remove(LadderQueue[x]);
                }
            }

            //Ladder destruction
            GameObject FoundLadder = GameObject.Find("PARENT LADDER");
            // Each child of the root other than the main trigger that still has children loses its
            // first child; Destroy takes effect at the end of the frame, so at most one per frame
            // goes until that child is empty.
            if (FoundLadder != null)
            {
                for (int x = 0; x < FoundLadder.transform.childCount; x++)
                {
                    GameObject obj = FoundLadder.transform.GetChild(x).gameObject;
                    if (obj.name == "MAIN LADDER TRIGGER" || obj.transform.childCount == 0) { continue; }
                    UnityEngine.Object.Destroy(obj.transform.GetChild(0).gameObject);
                }
            }

            //Detect Scene
            for (int x = 0; x < scenecount; x++)
            {
                Scene Scenecheck = SceneManager.GetSceneAt(x);
                // Scenes still loading are ignored until isLoaded turns true.
                if (!Scenecheck.isLoaded) { continue; }

                // Level scene names map to ids 1 to 8, the same numbering LoadLevelAdditives and
                // ActiveSceneDetails use; if several are loaded, CheckForLoad keeps the first one
                // reached.
                switch (Scenecheck.name)
                {
                    case "Level1Experimentation":
                        CheckForLoad(1);
                        FoundALevelScene = true;
                        break;

                    case "Level2Assurance":
                        CheckForLoad(2);
                        FoundALevelScene = true;
                        break;

                    case "Level3Vow":
                        CheckForLoad(3);
                        FoundALevelScene = true;
                        break;

                    case "Level4March":
                        CheckForLoad(4);
                        FoundALevelScene = true;
                        break;

                    case "Level5Rend":
                        CheckForLoad(5);
                        FoundALevelScene = true;
                        break;

                    case "Level6Dine":
                        CheckForLoad(6);
                        FoundALevelScene = true;
                        break;

                    case "Level7Offense":
                        CheckForLoad(7);
                        FoundALevelScene = true;
                        break;

                    case "Level8Titan":
                        CheckForLoad(8);
                        FoundALevelScene = true;
                        break;
                }
            }
            // Unloading happens only on a step where no listed moon scene is loaded at all.
            if (!FoundALevelScene)
            {
                CheckForUnload();
            }
        }

        #region LadderCreate

        /// <summary>
        /// Returns true when a ladder object was made and false when it was queued instead; index 0
        /// builds the root in world space and sets MainTrigger, while higher indexes attach a
        /// segment under that root.
        /// </summary>
        public bool CreateNewLadder(LadderDetails det, int index)
        {
            det.index = index;

            //Checks if the space station exists
            if (GameObject.Find("OutsideShipRoom") == null)
            {
                // Struct equality compares field by field, so retrying an already queued entry
                // does not add it twice.
                if (!LadderQueue.Contains(det))
                {
                    LadderQueue.Add(det);
                }
                return false;
            }

            //Instantiates a new ladder based off the space ship
            GameObject NewLadder = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("OutsideShipRoom").transform.Find("Ladder").gameObject);

            det.Created = true;
            det.ladderObj = NewLadder;

            //decide between main and child based on index
            if(index > 0)
            {
                //Set as child of parent ladder, sets position
                NewLadder.transform.SetParent(MainTrigger.transform.parent);
                // SetParent keeps the world position, so this overwrite is what places the segment
                // at its offset from the root, and zero local rotation aligns it with the root.
                NewLadder.transform.localPosition = det.position;
                NewLadder.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                // FixedUpdate finds the root by this name to strip its children.
                NewLadder.name = "PARENT LADDER";

                //Sets Position
                NewLadder.transform.position = det.position;
                NewLadder.transform.eulerAngles = det.rotation;

                //Creates Trigger
                MainTrigger = NewLadder.transform.Find("LadderTrigger").gameObject;
                // Find searches only direct children, so the trigger's parent is this root, the
                // object later segments attach to.
                MainTrigger.name = "MAIN LADDER TRIGGER";
                MainTrigger.transform.localPosition = det.trigPos;
                MainTrigger.transform.localScale = det.trigSca;
            }

            //Add to list to unload later
            AddedLadders.Add(NewLadder);

            return true;
        }

        /// <summary>
        /// Clones the scene's CatwalkShip and CatwalkRailLiningB by name and gives both the same
        /// world position, rotation and scale; these are not queued, so those objects must be
        /// present when this is called.
        /// </summary>
        public void CreateNewWalkway(Vector3 pos, Vector3 rot, Vector3 scale)
        {
            //Creates a new walkway
            GameObject NewWalkway = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("CatwalkShip"));
            NewWalkway.transform.position = pos;
            NewWalkway.transform.eulerAngles = rot;
            NewWalkway.transform.localScale = scale;

            //Creates a new lining
            GameObject NewLining = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("CatwalkRailLiningB"));
            NewLining.transform.position = pos;
            NewLining.transform.eulerAngles = rot;
            NewLining.transform.localScale = scale;

            //Add to list for unloading later
            AddedLadders.Add(NewLining);
            AddedLadders.Add(NewWalkway);
        }

        /// <summary>
        /// Builds one new object per entry with a Light component whose type and range stay at
        /// Unity's defaults, setting only intensity, colour and world position.
        /// </summary>
        public void CreateLights(LightDetails[] lighttrail)
        {
            for (int i = 0; i < lighttrail.Length; i++)
            {
                LightDetails light = lighttrail[i];

                //Creates new object with a light module
                GameObject NewLight = new GameObject("zenvirio.exitdoor LIGHT OBJECT");

                Light NewMod = NewLight.AddComponent<Light>();
                NewMod.intensity = light.intensity;
                NewMod.color = light.Color;
                NewLight.transform.position = light.Position;

                //Add to list for unloading later
                AddedLadders.Add(NewLight);
            }
        }
        #endregion


        // universal function for a one time load
        public void LoadLevelAdditives(int sceneid)
        {
            //Gets relevent ladder information
            LadderDetails[] relevent_ladders = new LadderDetails[0];

            // Unknown ids leave the array empty, so only ids 1 to 8 build anything; walkways and
            // lights for Assurance, Rend and Dine are made at once, while ladders may wait in the
            // queue.
            switch (sceneid)
            {
                case 1:
                    Debug.Log("Loaded Experimentation Exit Door Ladders : (zenvirio.exitdoor)");
                    relevent_ladders = FireExitMapDetails.ExperimentationExitLadders;
                    break;

                case 2:
                    Debug.Log("Loaded Asssurance Exit Door Ladders : (zenvirio.exitdoor)");

                    //Main Walkway
                    CreateNewWalkway(new Vector3(109.2948f, 14.3255f, -61.5236f), new Vector3(270f, 32.7873f, 0f), new Vector3(1f, 1f, 0.0878f));
                    relevent_ladders = FireExitMapDetails.AssuranceExitLadders;
                    break;

                case 3:
                    Debug.Log("Loaded Vow Exit Door Ladders : (zenvirio.exitdoor)");
                    relevent_ladders = FireExitMapDetails.VowExitLadders;
                    break;

                case 4:
                    Debug.Log("Loaded March Exit Door Ladders : (zenvirio.exitdoor)");
                    relevent_ladders = FireExitMapDetails.MarchExitLadders;
                    break;

                case 5:
                    Debug.Log("Loaded Rend Exit Door Ladders : (zenvirio.exitdoor)");

                    //Main Walkway
                    CreateNewWalkway(new Vector3(-73.6975f, -13.194f, -121.1399f), new Vector3(270f, 339.8019f, 0f), new Vector3(2f, 2f, 0.1678f));

                    //Lighting
                    CreateLights(FireExitMapDetails.RendLightTrail);
                    relevent_ladders = FireExitMapDetails.RendExitLadders;
                    break;

                case 6:
                    Debug.Log("Loaded Dine Exit Door Ladders : (zenvirio.exitdoor)");

                    //Main Walkway
                    CreateNewWalkway(new Vector3(-46.0223f, 4.4286f, -83.1384f), new Vector3(90f, 126.7368f, 0), new Vector3(2f, 2f, 0.1678f));
                    relevent_ladders = FireExitMapDetails.DineExitLadders;
                    break;

                case 7:
                    Debug.Log("Loaded Offense Exit Door Ladders : (zenvirio.exitdoor)");
                    relevent_ladders = FireExitMapDetails.OffenseExitLadders;
                    break;

                case 8:
                    Debug.Log("Loaded Titan Exit Door Ladders : (zenvirio.exitdoor)");
                    relevent_ladders = FireExitMapDetails.TitanExitLadders;
                    break;
            }

            //Create new ladders
            for (int i = 0; i < relevent_ladders.Length; i++)
            {
                // Array order matters: index 0 is created first and sets MainTrigger before the
                // segments use it, whether they are built now or later from the queue.
                CreateNewLadder(relevent_ladders[i], i);
            }
        }

        /// <summary>
        /// Builds only when nothing is built yet, so the calls made every step for the same scene
        /// do nothing until an unload resets LoadedScene to 0.
        /// </summary>
        public void CheckForLoad(int sceneid)
        {
            //Check if already loaded
            if (LoadedScene == 0)
            {
                LoadedScene = sceneid;
                LoadLevelAdditives(sceneid);
            }
        }

        public void CheckForUnload()
        {
            // This code runs only when a loaded scene is transitioned away from, and not reloaded once more.

            if(LoadedScene != 0)
            {
                //Reset Ladders
                ResetLadderDetails(ActiveSceneDetails());
                // ActiveSceneDetails reads LoadedScene, so the reset has to run before it is set
                // to 0; otherwise the default empty array would be reset instead.
                LoadedScene = 0;

                //Loop through added ladders
                for (int i = 0; i < AddedLadders.Count; i++)
                {
                    //Destroy all ladders
                    GameObject obj = AddedLadders[i];
                    // Destroying a root also removes the segments parented to it.
                    UnityEngine.Object.Destroy(obj);
                }

                //Reset
                MainTrigger = null;
                AddedLadders = new List<GameObject>();
            }
        }

        #region Nicety Stuff


        /// <summary>
        /// Maps LoadedScene to the same arrays LoadLevelAdditives uses, returning an empty array
        /// for 0 or any unknown id.
        /// </summary>
        public LadderDetails[] ActiveSceneDetails()
        {
            switch (LoadedScene)
            {
                case 1:
                    return FireExitMapDetails.ExperimentationExitLadders;

                case 2:
                    return FireExitMapDetails.AssuranceExitLadders;

                case 3:
                    return FireExitMapDetails.VowExitLadders;

                case 4:
                    return FireExitMapDetails.MarchExitLadders;

                case 5:
                    return FireExitMapDetails.RendExitLadders;

                case 6:
                    return FireExitMapDetails.DineExitLadders;

                case 7:
                    return FireExitMapDetails.OffenseExitLadders;

                case 8:
                    return FireExitMapDetails.TitanExitLadders;

                default:
                    return new LadderDetails[0];
            }
        }

        public void ResetLadderDetails(LadderDetails[] dets)
        {
            for (int i = 0; i < dets.Length; i++)
            {
                // Writing through the array index changes the shared static entry itself.
                dets[i].Created = false;
            }
        }
        #endregion
    }
}
