using UnityEngine;

public class CharacterStart : MonoBehaviour {

	public static CharacterStart instance;
	private GameObject model;	//The copy of the chosen character under the player

	void Awake() {
		instance = this;
	}

	public void SetCharacter(GameObject character) {
		Destroy (model);
		model = Instantiate (character, transform);
	}
}
