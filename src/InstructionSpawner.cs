using UnityEngine;

public class InstructionSpawner : MonoBehaviour {
    public GameObject Instruction;

	// Use this for initialization
	void Start () {
        // One copy is spawned at this object's position and rotation when the scene starts.
        Instantiate(Instruction, this.transform.position, this.transform.rotation);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
