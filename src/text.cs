using UnityEngine;

public class text : MonoBehaviour {
	public string mytext;
	// Use this for initialization
	void Start () {
		mytext = "";
		guiText.text = mytext;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void inc_score(){
	}
	public void set_text(string tmp_text){
		guiText.text = tmp_text;
	}
}
