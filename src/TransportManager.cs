/*
 * While the game runs, spawns buffered transports every interTime seconds. Object 41 spawns at
 * both start points, and 42 spawns at one random point. Each spawn's roteType is set to the index
 * of its start point.
 */
using UnityEngine;

public class TransportManager : MonoBehaviour {
	public Transform[] startPoint;
	public TransportRoad[] transport_road;
	public static TransportManager transport_manager;
	public int interTime;
	public int gameOb;
	[System.Serializable]
	public class TransportRoad
	{
		public Transform[] RoadPoint;
	}
	private float spawnTime;
	void  Start () {
	
		// Starting at 40 makes the first spawn immediate whenever interTime is below 40.
		spawnTime = 40;
		transport_manager=this;
	}
	
	void  Update () {
		if(UIManager.gameState!=UIManager.GameState.run)
			return;
		
		if(spawnTime>interTime)
		{
			// Only indices 41 and 42 spawn anything, but the timer resets either way.
			if(gameOb == 41)
			{
				for(int i=0;i<2;i++)
				{
					GameObject trans=ObjectBuffer.InstantiateObject(gameOb,startPoint[i].position,startPoint[i].rotation);
					trans.GetComponent<transport>().roteType=i;
				}
			}
			if(gameOb == 42)
			{
				// The integer Random.Range(0,2) returns 0 or 1, matching the two start points.
				int startIndex = Random.Range(0,2);
				GameObject trans=ObjectBuffer.InstantiateObject(gameOb,startPoint[startIndex].position,startPoint[startIndex].rotation);
				trans.GetComponent<transport>().roteType=startIndex;
			}
		
			
			spawnTime = 0;
		}
		else
		{
			spawnTime+=Time.deltaTime;
		}	
	}
}
