using UnityEngine;
using AssemblyCSharp;

public class BirdCreator : MonoBehaviour {

	public GameObject bird;

	bool from_left = true;

	Global.BirdType type;
	float speed;
	float size;
	float max_speed = 5;
	float min_speed = 2;

	float random;
	float random2;

	Vector3 position;

	float time;
	int min_bird=3;

	// Use this for initialization
	void Start () {	
		time = 0;	
	}
	
	// Update is called once per frame
	void Update () {

		//create bird only when the game is running
		if (Global.gameState != Global.GameState.running) {
			return;
		}

		//each second create two birds
		time += Time.deltaTime;
		// Birds are spawned at most once per second; any time beyond 1 s is dropped on reset.
		if (time >= 1) {
			time = 0;

			//only create bird when there is no more 3 birds
			if (GameObject.FindGameObjectsWithTag ("Bird").Length <= min_bird) {
				CreateBird();
				CreateBird();
			}

		}
	}

	/// <summary>
	/// Returns the lowest whole z no bird uses, e.g. birds at 0 and 1 give 2; the scan restarts
	/// after each match.
	/// </summary>
	float SelectZ(){
		GameObject[] birds = GameObject.FindGameObjectsWithTag ("Bird");

		float z = 0;

		for (int i = 0; i < birds.Length; i++) {
			if (birds [i].transform.position.z == z) {
				z = z + 1;
				i = -1;
			}
		}

		return z;
	}


	void CreateBird(){		

		//use earlier to determine the bird direction : from left to right or otherwise
		random = Random.value;
		if(random < 0.5){
			from_left = true;	
			
			speed = Random.Range (min_speed, max_speed);
			
			// Birds start 3 units past the edge so they fly in; positive speed means moving right.
			position.x = BirdController.min_x - 3;
			
		}
		else{
			from_left = false;
			
			speed = Random.Range(-max_speed, -min_speed);
			
			position.x = BirdController.max_x + 3;
			
		}
		
		//random the y coordinate
		position.Set (position.x, Random.Range(3, BirdController.max_y - 1.5f), SelectZ());
		
		//random the type
		random = Random.Range(0, 10);
		
		// Random.Range(0, 10) with int arguments gives 0 to 9: 6–9 kinematic (40%), 3–5 physics
		// (30%), 0–2 fixed angle (30%).
		if(random >= 6){
			type = Global.BirdType.normal;
		}
		else if(random >= 3){
			type =Global.BirdType.physics;
		}
		else{
			type = Global.BirdType.fixedAngle;
		}
		
		Create (position, speed, Random.Range(0.9f, 1.1f), type);//size vary from 0.9 to 1.1

	}


	//Create Bird base on argument
	void Create(Vector3 position, float speed, float size, Global.BirdType type){
		// The prefab is edited before Instantiate so the copy takes these values; the prefab keeps
		// the last ones set.
		bird.transform.position = position;
		bird.GetComponent<BirdController>().speed = speed;
		bird.GetComponent<BirdController>().size = size;
		bird.GetComponent<BirdController>().type = type;

		Instantiate (bird);
	}
}
