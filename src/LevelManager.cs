/*
 * Spawns obstacles ahead of the player in sets of eight and removes them once the player has
 * passed them. Start loads twelve prefabs from Resources, records the player's starting height and
 * draws a shuffled order of the five layouts. Each Update spawns the next layout when selectLevel
 * is false and destroys clones that are more than distance behind the player. Once the fifth clone
 * of a set is gone, it schedules the next set and picks a new spacing from the player's x. After
 * five sets the layout order is reshuffled.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// player is looked up by name in Start, so a scene object called player must exist before the
	/// first Update reads its transform.
	/// </summary>
	private  GameObject player,clone;
	/// <summary>
	/// Prefab slots filled by Start in a fixed order; the layouts in Update refer to them by index,
	/// so reordering the loads changes every layout.
	/// </summary>
	private  GameObject[] obstacles = new GameObject[12];
	/// <summary>
	/// The eight clones of the current set, from left to right; once destroyed, an entry compares
	/// equal to null, which is how Update notices that slot 4 has been passed.
	/// </summary>
	private  GameObject[] clon = new GameObject[8];
	/// <summary>
	/// The last three clones of the set before, still ahead when the next set takes their slots.
	/// </summary>
	private  GameObject[] lastClon = new GameObject[3];
	/// <summary>
	/// How far behind the player, in x, a clone must be before it is destroyed.
	/// </summary>
	private  float distance=10f;
	/// <summary>
	/// Spacing in x between consecutive clones of a set; Update rewrites it between sets from the
	/// player's x, and it stays 15 until the player passes x 200.
	/// </summary>
	private  float distBetObject=15f;
	/// <summary>
	/// level indexes levelOrder and counts sets from 0 to 4; randomLevel holds the layout number, 1
	/// to 5, read from it.
	/// </summary>
	private  int randomLevel,i,level;
	/// <summary>
	/// Holds the shuffled layout numbers; only indices 0 to 4 are written and read.
	/// </summary>
	private  int[]levelOrder= new int[7];
	/// <summary>
	/// x origin of the current set: clone k, for k from 1 to 8, goes at ObstaclePosition +
	/// distBetObject * k.
	/// </summary>
	private  float ObstaclePosition;
	private  float heightObject=0.7f;
	/// <summary>
	/// Subtracted from every clone's height, so ground clones sit 0.1 below the player's starting y
	/// and raised ones heightObject - adjustValue, 0.6, above it.
	/// </summary>
	private  float adjustValue=0.1f;
	/// <summary>
	/// False means the next Update must spawn a set; a spawn sets it true, and passing clone 4
	/// resets it.
	/// </summary>
	private  bool selectLevel;
	/// <summary>
	/// Only y and z are set, in Start; clones reuse them so every set lines up with the player's
	/// starting height and depth.
	/// </summary>
	private  Vector3 playerInitialPos;

	// Use this for initialization
	void Start () {
		player =  GameObject.Find("player");
	

		// The slot indices here are the ones the switch in Update uses; a missing asset leaves its
		// slot null, because the as cast keeps a null result.
		obstacles[0]=Resources.Load("anchor",typeof(GameObject)) as GameObject;
		obstacles[1]=Resources.Load("circle",typeof(GameObject)) as GameObject;
		obstacles[2]=Resources.Load("pentagone",typeof(GameObject)) as GameObject;
		obstacles[3]=Resources.Load("rectangle",typeof(GameObject)) as GameObject;
		obstacles[4]=Resources.Load("star",typeof(GameObject)) as GameObject;
		obstacles[5]=Resources.Load("stone",typeof(GameObject)) as GameObject;
		obstacles[6]=Resources.Load("triangle",typeof(GameObject)) as GameObject;
		obstacles[7]=Resources.Load("wheel",typeof(GameObject)) as GameObject;
		obstacles[8]=Resources.Load("rectstone",typeof(GameObject)) as GameObject;
		obstacles[9]=Resources.Load("rectriangle",typeof(GameObject)) as GameObject;
		obstacles[10]=Resources.Load("stonetriangle",typeof(GameObject)) as GameObject;
		obstacles[11]=Resources.Load("trianglepentagone",typeof(GameObject)) as GameObject;


		// The first set starts 15 units ahead, so with the initial spacing its first clone sits at
		// player x + 30.
		ObstaclePosition=player.transform.position.x+15 ;

		playerInitialPos.y = player.transform.position.y;
		playerInitialPos.z = player.transform.position.z;

		// Fills levelOrder before the first Update reads levelOrder[level].
		GenerateUniqueRandomNumber();
		randomLevel=levelOrder[0];

	}

	// Update is called once per frame
	void Update () {

		

		// Runs once per set: the body spawns all eight clones and sets selectLevel, so later
		// frames skip it until clone 4 has been destroyed.
		if (!selectLevel) {
			randomLevel=levelOrder[level];
			// Clones 5 to 7 of the previous set are still ahead of the player when the next set is
			// spawned; copying them here keeps a reference, so the loop below can still destroy
			// them after clon is overwritten. For the first set these are null.
			lastClon[0]=clon[5]; lastClon[1]=clon[6]; lastClon[2]=clon[7];
			// Each case places eight clones at multiples 1 to 8 of distBetObject past
			// ObstaclePosition; the cases differ only in which prefab goes in which slot and which
			// slots get heightObject. A value outside 1 to 5 matches no case and leaves
			// selectLevel false.
			switch (randomLevel) {

			// With the player at x 0, ObstaclePosition 15 and spacing 15, clone 0 lands at x 30
			// and clone 7 at x 135.
			case 1: clon[0] = Instantiate(obstacles[0],	new Vector3(ObstaclePosition+distBetObject*1, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z), obstacles[0].transform.rotation) as GameObject;
				clon[1] = Instantiate(obstacles[1],	new Vector3(ObstaclePosition+distBetObject*2, playerInitialPos.y-adjustValue, playerInitialPos.z), obstacles[1].transform.rotation) as GameObject;
				clon[2] = Instantiate(obstacles[2],	new Vector3(ObstaclePosition+distBetObject*3, playerInitialPos.y-adjustValue, playerInitialPos.z), obstacles[2].transform.rotation) as GameObject;
				clon[3] = Instantiate(obstacles[3],	new Vector3(ObstaclePosition+distBetObject*4, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z), obstacles[3].transform.rotation) as GameObject;
				clon[4] = Instantiate(obstacles[4],	new Vector3(ObstaclePosition+distBetObject*5, playerInitialPos.y-adjustValue, playerInitialPos.z), obstacles[4].transform.rotation) as GameObject;
				clon[5] = Instantiate(obstacles[5],	new Vector3(ObstaclePosition+distBetObject*6, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z), obstacles[5].transform.rotation) as GameObject;
				clon[6] = Instantiate(obstacles[6],	new Vector3(ObstaclePosition+distBetObject*7, playerInitialPos.y-adjustValue, playerInitialPos.z), obstacles[6].transform.rotation) as GameObject;
				clon[7] = Instantiate(obstacles[9],	new Vector3(ObstaclePosition+distBetObject*8, playerInitialPos.y-adjustValue, playerInitialPos.z), obstacles[9].transform.rotation) as GameObject;

				selectLevel=true;
				break;
				
			case 2:clon[0] = Instantiate(obstacles[5],	new Vector3(ObstaclePosition+distBetObject*1, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[5].transform.rotation) as GameObject;
				clon[1] = Instantiate(obstacles[1],	new Vector3(ObstaclePosition+distBetObject*2, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[1].transform.rotation) as GameObject;
				clon[2] = Instantiate(obstacles[2],	new Vector3(ObstaclePosition+distBetObject*3, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[2].transform.rotation) as GameObject;
				clon[3] = Instantiate(obstacles[3],	new Vector3(ObstaclePosition+distBetObject*4, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[3].transform.rotation) as GameObject;
				clon[4] = Instantiate(obstacles[4],	new Vector3(ObstaclePosition+distBetObject*5, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[4].transform.rotation) as GameObject;
				clon[5] = Instantiate(obstacles[5],	new Vector3(ObstaclePosition+distBetObject*6, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[5].transform.rotation) as GameObject;
				clon[6] = Instantiate(obstacles[6],	new Vector3(ObstaclePosition+distBetObject*7, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[6].transform.rotation) as GameObject;
				clon[7] = Instantiate(obstacles[8],	new Vector3(ObstaclePosition+distBetObject*8, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[8].transform.rotation) as GameObject;
				selectLevel=true;
				break;
				
			case 3:clon[0] = Instantiate(obstacles[3],	new Vector3(ObstaclePosition+distBetObject*1, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[3].transform.rotation) as GameObject;
				clon[1] = Instantiate(obstacles[1],	new Vector3(ObstaclePosition+distBetObject*2, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[1].transform.rotation) as GameObject;
				clon[2] = Instantiate(obstacles[2],	new Vector3(ObstaclePosition+distBetObject*3, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[2].transform.rotation) as GameObject;
				clon[3] = Instantiate(obstacles[3],	new Vector3(ObstaclePosition+distBetObject*4, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[3].transform.rotation) as GameObject;
				clon[4] = Instantiate(obstacles[4],	new Vector3(ObstaclePosition+distBetObject*5, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[4].transform.rotation) as GameObject;
				clon[5] = Instantiate(obstacles[5],	new Vector3(ObstaclePosition+distBetObject*6, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[5].transform.rotation) as GameObject;
				clon[6] = Instantiate(obstacles[8],	new Vector3(ObstaclePosition+distBetObject*7, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[8].transform.rotation) as GameObject;
				clon[7] = Instantiate(obstacles[9],	new Vector3(ObstaclePosition+distBetObject*8, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[9].transform.rotation) as GameObject;
				selectLevel=true;
				break;
				
			case 4:clon[0] = Instantiate(obstacles[6],	new Vector3(ObstaclePosition+distBetObject*1, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[6].transform.rotation) as GameObject;
				clon[1] = Instantiate(obstacles[2],	new Vector3(ObstaclePosition+distBetObject*2, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[2].transform.rotation) as GameObject;
				clon[2] = Instantiate(obstacles[3],	new Vector3(ObstaclePosition+distBetObject*3, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[3].transform.rotation) as GameObject;
				clon[3] = Instantiate(obstacles[3],	new Vector3(ObstaclePosition+distBetObject*4, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[3].transform.rotation) as GameObject;
				clon[4] = Instantiate(obstacles[4],	new Vector3(ObstaclePosition+distBetObject*5, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[4].transform.rotation) as GameObject;
				clon[5] = Instantiate(obstacles[8],	new Vector3(ObstaclePosition+distBetObject*6, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[8].transform.rotation) as GameObject;
				clon[6] = Instantiate(obstacles[9],	new Vector3(ObstaclePosition+distBetObject*7, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[9].transform.rotation) as GameObject;
				clon[7] = Instantiate(obstacles[10],	new Vector3(ObstaclePosition+distBetObject*8, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[10].transform.rotation) as GameObject;
				selectLevel=true;
				break;
				
			case 5:clon[0] = Instantiate(obstacles[2],	new Vector3(ObstaclePosition+distBetObject*1, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[2].transform.rotation) as GameObject;
				clon[1] = Instantiate(obstacles[1],	new Vector3(ObstaclePosition+distBetObject*2, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[1].transform.rotation) as GameObject;
				clon[2] = Instantiate(obstacles[2],	new Vector3(ObstaclePosition+distBetObject*3, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[2].transform.rotation) as GameObject;
				clon[3] = Instantiate(obstacles[3],	new Vector3(ObstaclePosition+distBetObject*4, playerInitialPos.y-adjustValue+heightObject, playerInitialPos.z),obstacles[3].transform.rotation) as GameObject;
				clon[4] = Instantiate(obstacles[4],	new Vector3(ObstaclePosition+distBetObject*5, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[4].transform.rotation) as GameObject;
				clon[5] = Instantiate(obstacles[11],	new Vector3(ObstaclePosition+distBetObject*6, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[11].transform.rotation) as GameObject;
				clon[6] = Instantiate(obstacles[6],	new Vector3(ObstaclePosition+distBetObject*7, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[6].transform.rotation) as GameObject;
				clon[7] = Instantiate(obstacles[7],	new Vector3(ObstaclePosition+distBetObject*8, playerInitialPos.y-adjustValue, playerInitialPos.z),obstacles[7].transform.rotation) as GameObject;
				selectLevel=true;
				break;
			}
		
		}


		
		// A slot is destroyed once its x is more than distance behind the player; for a player at
		// x 50, that is any clone with x below 40. Destroy takes effect at the end of the frame,
		// after which the slot compares equal to null and this test is skipped.
		if (clon[0]!=null)
		{
			if (clon[0].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[0].gameObject);
			}
		}
		
		if (clon[1]!=null)
		{
			if (clon[1].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[1].gameObject);
			}
		}
		
		if (clon[2]!=null)
		{
			if (clon[2].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[2].gameObject);
			}
		}
		
		if (clon[3]!=null)
		{
			if (clon[3].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[3].gameObject);
			}
		}
		
		if (clon[4]!=null)
		{
			if (clon[4].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[4].gameObject);
			}
		}
		
		if (clon[5]!=null)
		{
			if (clon[5].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[5].gameObject);
			}
		}
		
		if (clon[6]!=null)
		{
			if (clon[6].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[6].gameObject);
			}
		}
		
		if (clon[7]!=null)
		{
			if (clon[7].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(clon[7].gameObject);
			}
		}
		
		// Same cleanup for the previous set's last three clones, which clon no longer references.
		for (i=0; i<3; i++)
		{
			if (lastClon[i]!=null && lastClon[i].transform.position.x < player.transform.position.x-distance)
			{
				Destroy(lastClon[i].gameObject);
			}
		}
		
		
		// Clone 4 being gone means the player is past the middle of the set, so the next set is
		// scheduled here and spawned by the next Update.
		if (clon[4]==null)
		{
			
			 // Uses the spacing s of the set just passed. Clone 4 is removed once the player
			 // passes ObstaclePosition + 5s + 10, so the new origin is about ObstaclePosition +
			 // 8s, the old clone 7's x. With s 15 and an old origin of 15, that is 135, and the
			 // new set begins one new spacing further on.
			 ObstaclePosition=player.transform.position.x+3*distBetObject-10;
			selectLevel=false;
			// Advances to the next entry of levelOrder; the check below keeps it from reaching 5.
			level++;

			//obstacle spacing changes with distance ahead so that user gets a bit difficulty increase

			if (player.transform.position.x>200 && player.transform.position.x<400) 
			{

				// The bands are tested against the player's x when a set ends; at x 200 or below,
				// the previous spacing is kept.
				distBetObject=10;

			}else if (player.transform.position.x>=400 && player.transform.position.x<600) 
			{
				
				distBetObject=8;
				
			}else if (player.transform.position.x>=600 && player.transform.position.x<700) 
			{
				
				distBetObject=6.5f;
				
			}else if (player.transform.position.x>=700 && player.transform.position.x<1200) 
			{
				
				distBetObject=9;
				
			}else if (player.transform.position.x>=1200 && player.transform.position.x<1400) 
			{
				
				distBetObject=7;
				
			}else if (player.transform.position.x>=1400 && player.transform.position.x<2000) 
			{
				
				distBetObject=8;
				
			}else if (player.transform.position.x>=2000) 
			{
				distBetObject=6.5f;

			}

			//if level ended then create a new set of random obstacles and reset level variable
			
			if (level==5) 
			{
				
				// Once five sets have used the order, a new permutation is drawn; its first value
				// may equal the last one used, so the same layout can appear twice in a row.
				GenerateUniqueRandomNumber();
				level=0;
				randomLevel=levelOrder[level];
			}
		}
	}
	
	/// <summary>
	/// Writes a random permutation of 1 to 5 into levelOrder[0..4] by rejection: a draw is kept
	/// only if no slot already holds it, so the loop runs until all five values have been drawn.
	/// For example, the draws 3, 3, 1, 5, 1, 2, 4 give the order 3, 1, 5, 2, 4.
	/// </summary>
	private void GenerateUniqueRandomNumber ()
	{
		int j = 0;
		int num = 0;
		int drawn = 0;
		int flag = -1;
		int setCount = 5;
		
		for (j = 0; j < setCount; j++)
		{
			// Clearing to -1 first matters: if every slot still held a value from the previous
			// order, each draw would match one, and the loop would never end.
			levelOrder[j] = -1;
		}
		
		j = 0;
		while (j < setCount)
		{
			// Random.Range with int arguments excludes the upper bound, so this yields 1 to 5.
			drawn = Random.Range(1, setCount+1);
			
			// Scans all five slots, including those still -1; flag ends as 0 on a match and 1
			// otherwise.
			for (num = 0; num < setCount; num++)
			{
				if (drawn == levelOrder[num])
				{
					flag = 0;
					break;
				}
				else
				{
					flag = 1;
				}
			}
			
			if (flag == 1)
			{
				levelOrder[j] = drawn;
				j++;
			}
		}
	}
}
