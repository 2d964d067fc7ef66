/*
 * Builds the level at scene start by creating the first line prefab and switching on one car
 * object per car of the selected train. Each car also adds to the train's passenger capacity.
 */
using UnityEngine;

public class InitScript : MonoBehaviour
{
    public GameObject[] Lines;
    public GameObject[] Trains;
    public Train MainTrain;
    public trainCar MainCar;
    public int restartLocationPos; // restart in current location - between ex. 1-3 in 1st
    private GameObject location;
    private int line; //текущая линия
    private int level; //текущий уровень
    private int train; //текущий поезд

    public int[,] LinesLevelsStarts;

    void Awake()
    {
        if (Lines.Length > 0)
        {
            location = Instantiate(Lines[0]);
        }

        for (int i = 0; i < Global.train[Global.TrainSelect].vagoncount; i++) {
            Trains[i].SetActive(true);
            // Each car adds 5 plus 3 per stored upgrade level, so a car with a stored 2 adds 11.
            Train.Instance.Capacity += 5 + 3 * PlayerPrefs.GetInt("Trainlist" + i + Global.TrainSelect, 0); 
        }
    }
}
