using UnityEngine;
using System.Collections.Generic;

public class ShipDestinationManager : MonoBehaviour
{
    public static ShipDestinationManager Instance;

    public List<float> XCoordList { get; private set; }

    public float MinXCoord = 0f;
    public float MaxXCoord = 500f;
    public float DistBetweenXCoord = 20f;

    void Awake ()
    {
        Instance = this;

        XCoordList = new List<float> ();

        // Makes one slot per step from MinXCoord, MaxXCoord excluded: the defaults give 25 values,
        // 0, 20, ... 480.
        for (int a = 0; a < (MaxXCoord - MinXCoord) / DistBetweenXCoord; a++)
        {
            XCoordList.Add(MinXCoord + (a * DistBetweenXCoord));
        }

        RandomizeXCoords ();
    }

    public void RandomizeXCoords ()
    {
        // Shift all contents of list into random positions
        for (int a = 0; a < XCoordList.Count; a++)
        {
            float Temp = XCoordList [a]; // Get current value
            // Each slot may swap with any index, itself included, so the order is random but not
            // evenly spread.
            int RandIndex = Random.Range (0, XCoordList.Count); // Get random index

            XCoordList[a] = XCoordList [RandIndex]; // Set current contents to the random index

            XCoordList[RandIndex] = Temp; // Set position of the random index to current contents
        }
    }

    public float GetXCoord (int ShipID)
    {
        if (GamemodeManager.Instance.IsBossLevel)
        {
            // Boss levels use fixed slots in order; the ID is not checked against MaxXCoord.
            return MinXCoord + (ShipID * DistBetweenXCoord);
        }
        // ShipID must be lower than XCoordList.Count, or the list will throw.
        return XCoordList [ShipID];
    }
}
