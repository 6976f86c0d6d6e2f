using UnityEngine;

public class QuitButtonListener : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
			OnClick(gameObject.name);
		});
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnClick(string name)
	{
		// The action is chosen by the button's GameObject name.
		switch(name)
		{
		case "Quit":
			Application.Quit();
			break;
		case "Cancel":
			// Cancel closes the dialog by destroying its whole root hierarchy.
			Destroy(transform.root.gameObject);
			break;
		default:
			break;
		}
	}
}
