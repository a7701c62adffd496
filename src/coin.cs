using UnityEngine;

public class coin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	/// <summary>
	/// delAnim destroys this object, not the coin itself.
	/// </summary>
	public GameObject parent ;
	bool get ;
	
	public void delAnim(float ay){
		
		Destroy(parent) ;
		
	}
	
	
	
	public void del(float ay){
		
		
		Destroy(gameObject) ;

	}
	void CompleteHandler()
	{
		Destroy(gameObject) ;
	}
	
	public bool getFlag(){
		return get ;
	}
	

	/// <summary>
	/// Defaults to one coin unless set.
	/// </summary>
	int qty = 1;
	public int getQty() {
		return qty;
	}
	public void setQty(int num) {
		qty = num;
	}

}
