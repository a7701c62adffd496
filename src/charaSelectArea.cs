/*
 * Scrolls a horizontal strip of character slots spaced 1.5 apart, with slot n at x = (1 - n)·1.5.
 * It settles on one slot and reports that number to Master.
 */
using UnityEngine;

public class charaSelectArea : MonoBehaviour {
	
	bool fit ;
	float speedX ;
	float minX ;
	float maxX ;
	int autoNo ;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate(){
		
		if(fit){
			
			Vector3 vec  = transform.position ;
			
			vec.x += speedX ;
			
			if(vec.x >= minX){
				
				
				// Past minX, the strip eases halfway back toward 0, not toward minX.
				vec.x += (0.0f - vec.x) * 0.5f ;
				
			}else if(vec.x <= -maxX){
				
				vec.x += (-maxX - vec.x) * 0.5f ;
				
			}
			GameObject obj = GameObject.FindGameObjectWithTag ("Master");
			Master mScript = obj.GetComponent<Master> ();
			
			if(autoNo != 0 ){
				
				int tmp = -autoNo ;
				// For example, autoNo 3 targets x = -3.0.
				float fitNum = (tmp + 1) * 1.5f ;
				float fitSpd = (fitNum - vec.x) * 0.5f ;
				if(Mathf.Abs(fitSpd) <= 0.01f){
					vec.x = fitNum ;
					fit = false ;
					autoNo = 0 ;
					obj = GameObject.FindGameObjectWithTag ("Master");
					mScript = obj.GetComponent<Master> ();
					
					
					mScript.setCharaNo(Mathf.Abs(tmp)) ;
					
					
				}else{
					vec.x += fitSpd ;
				}
			}else if(Mathf.Abs(speedX) <= 0.05f ){
				// Once the fling slows to 0.05 or less, the strip snaps to the nearest slot: x =
				// -2.0 gives tmp -2, target -1.5, character 2.
				int tmp = Mathf.FloorToInt((vec.x - 0.75f) / 1.5f) ;
				float fitNum = (tmp + 1) * 1.5f ;
				float fitSpd = (fitNum - vec.x) * 0.5f ;
				if(Mathf.Abs(fitSpd) <= 0.01f){
					vec.x = fitNum ;
					fit = false ;
					obj = GameObject.FindGameObjectWithTag ("Master");
					mScript = obj.GetComponent<Master> ();
					
					
					mScript.setCharaNo(Mathf.Abs(tmp)) ;
				}else{
					vec.x += fitSpd ;
				}
			}
			
			
			mScript.setCharaName();
			transform.position = vec ;
			// The fling loses 10% of its speed every step while fitting.
			speedX *= 0.9f ;
		}
	}
	
	
	
	
	public void setFit(bool flag){
		fit = flag ;
	}
	public void setSpeedX(float num){
		speedX = num ;
	}
	public void setLimitX(float numMin,float numMax){
		minX = numMin ;
		maxX = numMax ;
	}
	public void setAutoNo(int num){
		autoNo = num ;
	}
}
