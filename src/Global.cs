/*
 * Static state shared across scenes: direction flags, the chosen train index, the score, the
 * current level and stat tables for ships and trains. The tables are created with seven ship slots
 * and eight train slots. Each slot starts at its default value, with name and vagon null until
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;


public static class Global {
	
	public static float DAMAGEPlayer;

	public static bool reverse = false;
	public static bool right = false;
	public static int TrainSelect = 0;
	public static int Score = 0;
    public static int currentLVL = 0;

    public struct Ship 
    {
        public string name;
        public float spent;
        public float health;
        public float speed;
        public float rotationspeed;
        public float damage;
        public float range;
        public float boom;
        public float accuracy;
        public int canon;
        public float bullettime;    
    }
    public struct TrainStat
    {
        public string name;
        public float spent;
        public float speed;
        public float engine;
        public float breakes;
        public int vagoncount;
        public List<float> vagon;
        public float peoplesinvagon;
    }
    public static Ship[] ships = new Ship[7];
    public static TrainStat[] train = new TrainStat[8];
}
