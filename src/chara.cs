/*
 * Drives one playable character: the root object holds its grid position, and a separate child
 * sprite object is moved, faded, squashed and flipped above it each physics step. Jump tuning
 * starts from the field defaults and is scaled in Start by charaParams for the selected character.
 * FixedUpdate runs one mode per step, in this priority order: delete fade, division fade, warp
 * fade, then the normal jump and squash animation. setChild must be called before the first
 * physics step, because every mode reads the child sprite.
 */
using UnityEngine;

public class chara : MonoBehaviour {

	bool indexSetFlag = false ;			//	地形情報のセットフラグ
	int panelIndex ;					//	キャラが存在しているパネルのインデックス
	int indexX ;						//	位置情報
	int indexY ;						//
	int charaIndex ;					//	キャラの種類

	bool delFlag = false ;				//	削除タイミングフラグ

	float setY ;						//	地形を表示するときに仮想膜を維持しておくバッファ
	float tmpPar ;
	int moveX = -1 ;

	GameObject child ;					//	キャラの画像ゲームオブジェクトへの参照
	bool jumpPauseFlag ;				//	ジャンプを一時停止させるフラグ
	int jumpFlag = 0 ;					//	ジャンプ状態
	int jumpMax = 2 ;					//	ジャンプの最大値
	float jumpPow = 2.0f ;				//	ジャンプの力
	float gadj = 0.1f ;					//	ジャンプのGをかけるパラメータ
	float dy = 0.0f ;					//	現在のy軸のジャンプ力
	float dt = 0.8f ;						//	ジャンプのdeltaT
	float g = 0.0f ;							//	ジャンプのgにかけるパラメータ
	float defG = -0.18f ;				//	Gのデフォルト値
	float dScale ;
	int poyonTimer ;

	bool warpFlag ;
	int warpCase ;
	float warpX ;
	float warpY ;

	int panelIndexWarp ;
	int indexXWarp ;
	int indexYWarp ;

	bool divisionFlag ;
	// Use this for initialization
	void Start () {

		GameObject obj = GameObject.FindGameObjectWithTag ("Master");
		Master mScript = obj.GetComponent<Master> ();
		charaParams mScriptCp = mScript.GetComponent<charaParams> ();
		string name = string.Empty;
		// setParams scales these field initializers in place (jumpPow 2, gadj 0.1, dt 0.8, defG
		// -0.18, jumpMax 2), so they act as the base values for every character; the returned name
		// is discarded.
		mScriptCp.setParams (PlayerData.Instance.charaNo, ref name, ref jumpMax, ref jumpPow, ref gadj, ref dt, ref defG);
	}
	
	void FixedUpdate() {
		if (delFlag) {
			Vector3 test = transform.position;

			child.transform.position = test;

			SpriteRenderer spri = child.GetComponent<SpriteRenderer> ();
			Color alpCol = spri.color;
			// The sprite fades by 0.05 per step, so a fully opaque sprite takes 20 steps before
			// both objects are destroyed.
			alpCol.a -= 0.05f;
			if (alpCol.a <= 0.0f) {
				GameObject.Destroy (child);
				GameObject.Destroy (this.gameObject);
			} else {
				spri.color = alpCol;
			}
		} else if(divisionFlag){
			Vector3 test = transform.position;
			
			child.transform.position = test;
			
			SpriteRenderer spri = child.GetComponent<SpriteRenderer> ();
			Color alpCol = spri.color;
			alpCol.a -= 0.1f;
			if (alpCol.a <= 0.0f) {
				GameObject obj = GameObject.FindGameObjectWithTag ("Master");
				Master master = obj.GetComponent<Master> ();
				// Once the faster 0.1-per-step fade reaches zero, Master.division receives this
				// object.
				master.division(this.gameObject);

			} else {
				spri.color = alpCol;
			}
		}
		 else if (warpFlag) {	//	ワープ中
			Vector3 vecWarp ;
			vecWarp = transform.position ;
			child.transform.position = vecWarp ;
			
			SpriteRenderer spri ;
			spri = child.GetComponent<SpriteRenderer>() ;
			Color alpCol ;
			alpCol = spri.color ;
			// Phase 0 fades out at 0.1 per step, then, while invisible, teleports to the stored
			// target and takes the pending grid indices. Phase 1 fades back in at 0.05 per step
			// and clears warpFlag at full alpha.
			if (warpCase == 0) {
				alpCol.a -= 0.1f ;
				if (alpCol.a <= 0.0f) {
					alpCol.a = 0.0f ;
					spri.color = alpCol ;
					warpCase = 1 ;
					panelIndex = panelIndexWarp ;
					indexX = indexXWarp ;
					indexY = indexYWarp ;
					vecWarp.x = warpX ;
					vecWarp.y = warpY ;
					transform.position = vecWarp ;
					child.transform.position = vecWarp ;
				} else {
					spri.color = alpCol ;
				}
			} else {
				
				alpCol.a += 0.05f ;
				if (alpCol.a >= 1.0f) {
					alpCol.a = 1.0f ;
					spri.color = alpCol ;
					warpFlag = false ;
					
				} else {
					spri.color = alpCol ;
				}
			}
			
			
			
			
		}else {
			//	キャラを動かす
			if (child != null && !jumpPauseFlag) {
				Vector3 vec ;
				vec = transform.position ;
				// The sprite rests 0.2 above the root, and this raised height is also the floor
				// that ends a jump.
				vec.y += 0.2f ;
				if (jumpFlag > 0) {
					// g is negative, so dy shrinks by |g|·dt each step. With the defaults, dy
					// starts at 0.2 and drops 0.0144 per step, so the sprite rises for about 14
					// steps to roughly 1.39 units above rest.
					dy += g * dt ;
					
					float jumpY ;
					jumpY = child.transform.position.y + dy ;
					if (jumpY < vec.y) {
						jumpY = vec.y ;
						jumpFlag = 0 ;
						// The landing squash starts only if one is not already running.
						if(poyonTimer == 0){
							poyonTimer = 1;
						}
					}
					vec.y = jumpY ;
				}
				child.transform.position = vec ;
				
			}
			
			
			
			Vector3 scvec ;
			scvec = child.transform.localScale ;
			if(poyonTimer>0){
				dScale = 1.0f;
				poyonTimer ++ ;
				float scWidth;
				float scHeight;
				float scDepth;
				
				// Width is taken unsigned so the squash works on magnitude; facing is reapplied
				// below.
				scWidth = Mathf.Abs(scvec.x) ;
				scHeight = scvec.y ;
				scDepth = scvec.z ;
				
				
				// The timer is incremented first, so steps 2–5 narrow the sprite and stretch it
				// tall by 0.95 per step, 6–10 reverse that, 11–15 narrow it again, 16–20 ease
				// halfway back to 1, and step 21 snaps to scale 1 and stops.
				if(poyonTimer<=5){
					scWidth *= 0.95f ;
					scHeight /= 0.95f ;
				}else if(poyonTimer<=10){
					scWidth /= 0.95f ;
					scHeight *= 0.95f ;
				}else if(poyonTimer<=15){
					scWidth *= 0.95f ;
					scHeight /= 0.95f ;
				}else if(poyonTimer<=20){
					scWidth += (dScale - scWidth) * 0.5f ;
					scHeight += (dScale - scHeight) * 0.5f ;
				}else{
					scWidth = dScale ;
					scHeight = dScale ;
					poyonTimer = 0;
				}
				
				scvec = new Vector3(scWidth,scHeight,scDepth) ;
			}
			// Keeps the x scale sign opposite to moveX: a negative moveX gives a positive x scale
			// and a positive moveX gives a negative one, while moveX 0 leaves facing unchanged.
			if(scvec.x < 0.0f && moveX < 0 || scvec.x > 0.0f && moveX > 0){
				scvec.x = -scvec.x ;
			}
			child.transform.localScale = scvec ;
			
			
			
		}
		
	}

	public void setIndex(int panel,int x,int y) {	//	配置需情報のセット
		panelIndex = panel ;
		indexX = x ;
		indexY = y ;
		indexSetFlag = true ;
	}
	public int getPanelIndex() {	//	存在地形の情報を返す
		return panelIndex ;
	}
	public int getIndexX() {	//	xの情報を返す
		return indexX ;
	}
	public int getIndexY() {		//	yの情報を返す
		return indexY ;
	}
	public bool getIndexSetFlag() {	//	indexがセットされているかを返す
		return indexSetFlag ;
	}
	public void setChild(GameObject obj) {	//	gameObjectへの参照をセットする
		child = obj ;
	}
	public GameObject getChild() {		//	参照を返す
		return child ;
	}

	public void setPosY(float num) {		//	仮想膜をセットする
		setY = num ;
	}
	public float getPosY() {		//	仮想膜を返す
		return setY ;
	}
	public void setTmpPar(float num) {
		tmpPar = num ;
	}
	public float getTmpPar() {
		return tmpPar ;
	}
	public void setMoveX(int num) {
		moveX = num ;
	}
	public float getMoveX() {
		return moveX ;
	}
	public void imDel() {
		delFlag = true ;
		// Destroys both objects at once with no fade; delFlag is still set, so getDelFlag reports
		// true until Unity removes the objects at the end of the frame.
		GameObject.Destroy (child);
		GameObject.Destroy (this.gameObject);
	}
	public void del() {
		// Only flags the object; FixedUpdate then runs the fade and destroys it.
		delFlag = true ;
		
		
	}
	public bool getDelFlag() {
		return delFlag ;
	}
	
	public void setCharaIndex(int num) {	//	キャラの種類をセットする
		charaIndex = num ;
	}
	public int getCharaIndex() {	//	キャラの種類を返す
		return charaIndex ;
	}
	
	public void warp(float wX,float wY,int panel,int x,int y) {
		warpX = wX ;
		warpY = wY ;
		warpFlag = true ;
		warpCase = 0 ;
		panelIndexWarp = panel ;
		indexXWarp = x ;
		indexYWarp = y ;
	}
	/// <summary>
	/// Enters the warp directly at the fade-in phase with the sprite invisible, skipping the
	/// fade-out and the teleport.
	/// </summary>
	public void warpIn() {
		warpFlag = true ;
		warpCase = 1 ;
		
		SpriteRenderer spri ;
		spri = child.GetComponent<SpriteRenderer>() ;
		Color alpCol ;
		alpCol = spri.color ;
		alpCol.a = 0.0f ;
		spri.color = alpCol ;

	}
	public bool getWarpFlag() {
		return warpFlag ;
	}
	public void setDivision(){
		// Division is checked before warp in FixedUpdate, so warpFlag here only makes getWarpFlag
		// report true while the split fades.
		warpFlag = true;
		divisionFlag = true;
	}
	public bool getDivisionFlag(){
		return divisionFlag;
	}
	
	public void jump() {	//	ジャンプ
		if (child != null) {	//	最大ジャンプ数以内なら
			// jumpFlag counts jumps since the last landing, so jumpMax 2 allows one extra jump in
			// the air. Each accepted jump resets dy and g, which restarts the arc from the current
			// height.
			if(jumpFlag < jumpMax ){
				
				
				dy = jumpPow * gadj ;
				g = defG * gadj ;

				jumpFlag ++ ;
				// Character number 99 plays a different sound.
				if(PlayerData.Instance.charaNo == 99){
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("mochitora");
				}else{
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("tap");
				}
			}
		}
	}
	public void jumpCancel() {
		if (child != null) {
			jumpFlag = 0 ;
			// Snaps the sprite down to the root; the next normal step lifts it back to the 0.2
			// resting offset.
			child.transform.position = transform.position ;
		}
		
	}
	public void jumpPause(bool pause) {
		// While paused, the sprite's position is frozen, but the squash and facing updates still
		// run.
		jumpPauseFlag = pause ;
	}
	public bool getJumpFlag() {
		if (jumpFlag <= 0) {
			return false ;
		}
		return true ;
	}
}
