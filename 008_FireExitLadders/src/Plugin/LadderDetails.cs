/*
 * Holds hand-placed per-moon data for the exit ladders, read by ladderMonoBehavior. Each
 * LadderDetails array starts with a root ladder placed in world space, followed by segments whose
 * positions are local offsets from that root. There is also one light trail, for Rend, and a
 * scan-position table per moon.
 */
using UnityEngine;

namespace FireExitLadders.Plugin
{
    #region Data Collection 

    //Handy struct to store ladder data
    public struct LadderDetails
    {
        /// <summary>
        /// World position for the root ladder at index 0; for later entries it is a local offset
        /// from that root, e.g. Experimentation's segments at local y 9.0227, 18.18 and 26.9448
        /// stack roughly 9 units apart.
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// Euler angles in degrees, applied only to the root ladder; segments get zero local
        /// rotation, so they follow the root's turn.
        /// </summary>
        public Vector3 rotation;
        /// <summary>
        /// Local position and scale given to the root's trigger, which is renamed MAIN LADDER
        /// TRIGGER; segment entries leave these zero because the code never reads them for an index
        /// above 0.
        /// </summary>
        public Vector3 trigPos;
        public Vector3 trigSca;

        /// <summary>
        /// Array position, written by CreateNewLadder; 0 selects the root path and anything higher
        /// the segment path.
        /// </summary>
        public int index;
        /// <summary>
        /// Cleared for every entry of the loaded moon's array by ResetLadderDetails when its scene
        /// goes away.
        /// </summary>
        public bool Created;
        public GameObject ladderObj;

        /// <summary>
        /// Starts each entry as index 0, not created and with no object; the index is filled in at
        /// creation.
        /// </summary>
        public LadderDetails(Vector3 pos, Vector3 rot, Vector3 trPos, Vector3 trSca)
        {
            position = pos;
            rotation = rot;

            trigPos = trPos;
            trigSca = trSca;

            index = 0;
            Created = false;
            ladderObj = null;
        }
    }

    public struct LightDetails
    {
        public Vector3 Position;
        public float intensity;
        /// <summary>
        /// RGBA in the 0 to 1 range, handed to Light.color through Unity's Vector4-to-Color
        /// conversion; (1, 1, 0.88, 1) is white with slightly less blue.
        /// </summary>
        public Vector4 Color;

        public LightDetails(Vector3 pos, float tense, Vector4 col)
        {
            Position = pos;
            intensity = tense;
            Color = col;
        }
    }
    #endregion

    #region MapDetailsStatic
    /// <summary>
    /// Per-moon tables chosen by ladderMonoBehavior through scene ids 1 to 8; the arrays are shared
    /// statics, so writes to their entries persist across loads.
    /// </summary>
    public static class FireExitMapDetails
    {
        #region LadderArrays

        public static LadderDetails[] ExperimentationExitLadders = new LadderDetails[]
        {
            new LadderDetails(new Vector3(-121.2548f, 3f, -52.7786f), new Vector3(0f, 180f, 0f), new Vector3(-0.2758f, 19.1444f, -0.6996f), new Vector3(1.5025f, 40f, 0.5839f)),
            
            //Positions of the ladders, somehow exist in local space to each other  
            new LadderDetails(new Vector3(0f, 9.0227f,  0f), Vector3.zero, Vector3.zero, Vector3.zero),
            new LadderDetails(new Vector3(0f, 18.18f,   0f), Vector3.zero, Vector3.zero, Vector3.zero),
            new LadderDetails(new Vector3(0f, 26.9448f, 0f), Vector3.zero, Vector3.zero, Vector3.zero),
        };

        /// <summary>
        /// Assurance uses one segment at local y 8.9076 and a trigger scaled 16 tall, against 40
        /// for the four-piece Experimentation and Rend ladders.
        /// </summary>
        public static LadderDetails[] AssuranceExitLadders = new LadderDetails[]
        {
            new LadderDetails(new Vector3(108.7475f, 4.36f, -58.9745f), new Vector3(0f, 31.6f, 0f), new Vector3(-0.2758f, 10.8932f, -0.6995f), new Vector3(1.5025f, 16, 0.5839f)),
            new LadderDetails(new Vector3(0, 8.9076f, 0), Vector3.zero, Vector3.zero, Vector3.zero),
        };

        /// <summary>
        /// An empty array builds no ladders because the creation loop runs zero times, so Vow,
        /// March and Titan get nothing from these tables.
        /// </summary>
        public static LadderDetails[] VowExitLadders = new LadderDetails[]
        {

        };

        /// <summary>
        /// Offense has one segment at local y 6.6811 and one at -8.9989, so its ladder extends both
        /// above and below the root.
        /// </summary>
        public static LadderDetails[] OffenseExitLadders = new LadderDetails[]
        {
            new LadderDetails(new Vector3(22.4995f, 6.1249f, -43.5538f), new Vector3(0f, 3f, 0f), new Vector3(-0.2758f, 4.95f, -0.6995f), new Vector3(1.5025f, 22.5f, 0.5839f)),
            new LadderDetails(new Vector3(0.0163f, 6.6811f, 0f), Vector3.zero, Vector3.zero, Vector3.zero),
            new LadderDetails(new Vector3(0.0163f, -8.9989f, 0f), Vector3.zero, Vector3.zero, Vector3.zero),
        };

        public static LadderDetails[] MarchExitLadders = new LadderDetails[]
        {

        };

        public static LadderDetails[] RendExitLadders = new LadderDetails[]
        {
            new LadderDetails(new Vector3(-76.9147f, -33.5369f, -122.6359f), new Vector3(0f, 339.5443f, 0f), new Vector3(-0.2758f, 19.1059f, -0.6995f), new Vector3(1.5025f, 40, 0.5839f)),

            new LadderDetails(new Vector3(0.0163f, 9.0048f, 0f), Vector3.zero, Vector3.zero, Vector3.zero),
            new LadderDetails(new Vector3(0.0163f, 17.9971f, 0f), Vector3.zero, Vector3.zero, Vector3.zero),
            new LadderDetails(new Vector3(0.0163f, 26.9281f, 0f), Vector3.zero, Vector3.zero, Vector3.zero),
        };

        public static LadderDetails[] DineExitLadders = new LadderDetails[]
        {
            new LadderDetails(new Vector3(-40.1984f, -5.9383f, -83.0799f), new Vector3(0f, 126.516f, 0f), new Vector3(-0.1009f, 12.1365f, -0.6995f), new Vector3(1.5025f, 10.1765f, 0.5839f)),
            new LadderDetails(new Vector3(0.0163f, 9.0048f, 0f), Vector3.zero, Vector3.zero, Vector3.zero),
        };

        public static LadderDetails[] TitanExitLadders = new LadderDetails[]
        {

        };
        #endregion

        #region Lighting
        /// <summary>
        /// Placed only for Rend by CreateLights; eight lights at intensity 100 trace a path, and
        /// the last, dimmer entry at intensity 20 sits near the base of Rend's root ladder.
        /// </summary>
        public static LightDetails[] RendLightTrail = new LightDetails[]
        {
            new LightDetails(new Vector3(-68.4192f, -9.2144f, -120.6189f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-57.2119f, -9.0689f, -118.179f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-42.9938f, -9.4325f, -116.7244f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-33.0301f, -11.6325f, -120.6862f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-26.0119f, -14.1598f, -124.559f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-15.1756f, -15.378f, -125.8862f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-7.5574f, -15.6544f, -125.8862f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-75.6192f, -12.7598f, -122.5788f), 100f, new Vector4(1f, 1f, 0.88f, 1)),
            new LightDetails(new Vector3(-77.6011f, -31.8144f, -123.128f), 20f, new Vector4(1f, 1f, 0.88f, 1)),
        };
        #endregion

        #region Scan Positions

        //Not used for now

        public static Vector3[] ExperimentationExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
        };

        public static Vector3[] AssuranceExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
        };

        public static Vector3[] VowExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
        };

        public static Vector3[] OffenseExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
        };

        /// <summary>
        /// March lists three zero vectors where every other moon lists one.
        /// </summary>
        public static Vector3[] MarchExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
           new Vector3(0f, 0f, 0f),
           new Vector3(0f, 0f, 0f),
        };

        public static Vector3[] RendExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
        };

        public static Vector3[] DineExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
        };

        public static Vector3[] TitanExitScans = new Vector3[]
        {
           new Vector3(0f, 0f, 0f),
        };

        #endregion
    }

    #endregion
}
