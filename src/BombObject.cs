/*
 * Moves a bomb across the play grid and applies its blast to neighbouring cells. GridManager's
 * grid array records which GameObject holds each cell, indexed by world position plus one, and the
 * methods keep that record in step with the bomb. Kicked claims the next cell before Update slides
 * the bomb there. Explode and Sink free the bomb's cell, and the repeating Pushed check destroys a
 * resting bomb whose cell no longer holds it. Type flags set by ChangeType or Chain decide which
 * neighbours receive Boom and Chain messages.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BombObject : MonoBehaviour
{
	public GameObject childBlock;
	/// <summary>
	/// Found in Awake from the object tagged Grid; every cell lookup and write in this class goes
	/// through it.
	/// </summary>
	GridManager grid;
	public AnimationClip explosion;
	/// <summary>
	/// Slide speed in world units per second, scaled by Time.deltaTime in Update.
	/// </summary>
	public float speeder = 8;
	/// <summary>
	/// Target of the current slide; Awake sets it to the starting position so a fresh bomb counts
	/// as resting.
	/// </summary>
	public Vector3 endPoint;
	public bool slide;
	/// <summary>
	/// Kick direction being carried on, 1 to 4 as in Kicked, or 0 when the bomb is not being
	/// kicked.
	/// </summary>
	public int kicking;
	
	public GameObject explosionParticle;
	/// <summary>
	/// Set only by Grabbed; OnDestroy spawns the explosion particle only when it is true.
	/// </summary>
	bool wasGrabbed;
    
    //New Bomb Types
    public bool gemChain = false;
    public bool kickExplode = false;
    public bool bigExplode = false;
    public bool earthOnly = false;
    public bool noFire = false;
    
    /// <summary>
    /// While true, Update shrinks the bomb and Pushed leaves it alone.
    /// </summary>
    public bool sinking = false;
    /// <summary>
    /// Interpolation factor for the shrink, counted down from 1 by Update.
    /// </summary>
    public float growScale = 1;
		
	public void  Awake (){
		grid= (GridManager)GameObject.FindWithTag("Grid").GetComponent(typeof(GridManager));
		
		sinking = false;
		growScale = 1;
		endPoint = transform.position;
	}
	
	public void  Start (){
		// Pushed first runs 0.1 s after Start and then every 0.1 s for the bomb's life.
		InvokeRepeating("Pushed",0.1f,0.1f);
	}
	
	public void  Update (){
		
		if (sinking){
			// Vector3.Lerp clamps its factor to 0..1, so with growScale falling by 2 per second
			// the bomb reaches zero scale after 0.5 s and stays there while growScale goes
			// negative.
			transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, growScale);
			growScale -= Time.deltaTime*2;
		}
		
		var step= Time.deltaTime * speeder;
		
		if (slide)	{
			// MoveTowards never overshoots and lands exactly on endPoint, so the equality test
			// below ends the slide.
			transform.position = Vector3.MoveTowards(transform.position,endPoint,step);
			
			if (transform.position == endPoint){
				slide = false;
					// A kicked bomb calls Kicked again on arrival with the same direction, so it
					// keeps travelling cell by cell until Kicked finds the way blocked.
					if (kicking != 0){
						Kicked(kicking);
					}
			}
		} 
	}
	
	/// <summary>
	/// Direction 1 moves toward higher z, 2 lower z, 3 higher x and 4 lower x. The cell ahead is
	/// written to this bomb and the current cell cleared before the slide starts, so other objects
	/// see the target as taken at once. Example: a bomb at x 3, z 2 sits in cell [4,3]; direction 1
	/// claims [4,4] and slides to locations[4,4].
	/// </summary>
	public void  Kicked ( int direction  ){
		print(gameObject + " kick");
		// Grid cells are offset by one from world coordinates, so world x 0 is column 1.
		var x_kick = (int)(transform.position.x+1);
		var z_kick = (int)(transform.position.z+1);
		
		switch (direction){
		case 1:
			// A blocked or edge cell ends the kick and, for kickExplode bombs, sets off the bomb
			// where it stands.
			if (grid.grid[x_kick,z_kick+1] != null || z_kick >= grid.rows){
				print("1");
				kicking = 0;
				if (kickExplode==true)
					Boom();
			} else {
				// (int)(z+2) equals z_kick+1, the same cell claimed on the next line.
				endPoint = grid.locations[x_kick,(int)(transform.position.z+2)];
				grid.grid[x_kick,z_kick+1] = gameObject;
				grid.grid[x_kick,z_kick] = null;
				slide = true;
				kicking = 1;
			}
		break;
		
		case 2 :
			if (grid.grid[x_kick,z_kick-1] != null || z_kick <= 1){
				kicking = 0;
				if (kickExplode==true)
					Boom();
			}else{
				// (int)z equals z_kick-1, the cell just below.
				endPoint = grid.locations[x_kick,(int)transform.position.z];
				grid.grid[x_kick,z_kick-1] = gameObject;
				grid.grid[x_kick,z_kick] = null;
				slide = true;
				kicking = 2;
			}
		break;
		
		case 3 :
			if (grid.grid[x_kick+1,z_kick] != null || x_kick >= grid.cols){
				kicking = 0;
				if (kickExplode==true)
					Boom();
			}else{
				endPoint = grid.locations[(int)(transform.position.x+2),z_kick];
				grid.grid[x_kick+1,z_kick] = gameObject;
				grid.grid[x_kick,z_kick] = null;
				slide = true;
				kicking = 3;
			}
		break;
		
		case 4 :
			if (grid.grid[x_kick-1,z_kick] != null || x_kick <= 1){
				kicking = 0;
				if (kickExplode==true)
					Boom();
			}else{
				endPoint = grid.locations[(int)transform.position.x,z_kick];
				grid.grid[x_kick-1,z_kick] = gameObject;
				grid.grid[x_kick,z_kick] = null;
				slide = true;
				kicking = 4;
			}
		break;
			
		}
	}
	
	/// <summary>
	/// Sends Boom, and with gemChain also Chain, to the four side neighbours, plus the four
	/// diagonal ones when bigExplode is set; receivers without those methods ignore the message.
	/// All neighbours are read before the bomb's own cell is cleared.
	/// </summary>
	public void  Explode (){
		var x_explode = (int)(gameObject.transform.position.x+1);
		var z_explode = (int)(gameObject.transform.position.z+1);
		// A bomb outside columns 1..cols or rows 1..rows has no cell and affects nothing.
		if (x_explode > grid.cols || x_explode <= 0 || z_explode > grid.rows || z_explode <= 0 ){
			return;
		} else {
			GameObject cubetop_left = grid.grid[(x_explode-1),(z_explode+1)];
			GameObject cubetop = grid.grid[x_explode,(z_explode+1)];
			GameObject cubetop_right = grid.grid[(x_explode+1),(z_explode+1)];
			GameObject cube_left = grid.grid[(x_explode-1),z_explode];
			GameObject cube_right = grid.grid[(x_explode+1),z_explode];
			GameObject cubebottom_left = grid.grid[(x_explode-1),(z_explode-1)];
			GameObject cubebottom = grid.grid[x_explode,(z_explode-1)];
			GameObject cubebottom_right = grid.grid[(x_explode+1),(z_explode-1)];
			
			// With the cell cleared, the next Pushed tick, at most 0.1 s later, destroys this bomb
			// if it is resting and not sinking.
			grid.grid[x_explode,z_explode] = null;
			
			// CubeBad and Player pieces are never hit. With neither earthOnly nor noFire set every
			// other neighbour is hit; noFire skips colour 1; earthOnly hits only colour 5, so it
			// spares gems and bombs, which have no colour.
			if (cubetop != null && cubetop.transform.position.z < grid.rows && !cubetop.CompareTag("CubeBad") && !cubetop.CompareTag("Player")){
				if  (!earthOnly && !noFire){
					cubetop.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cubetop.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cubetop.GetComponent(typeof(CubeObject))).color != 1)){
					cubetop.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
				else if (earthOnly == true && cubetop.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cubetop.GetComponent(typeof(CubeObject))).color == 5){
					cubetop.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// Each neighbour's own world position is also checked against the board edge: the
			// bottom one needs z of at least 0, the right one x below grid.cols.
			if (cubebottom != null && cubebottom.transform.position.z >= 0 && !cubebottom.CompareTag("CubeBad") &&!cubebottom.CompareTag("Player")){
				if  (!earthOnly && !noFire){
					cubebottom.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cubebottom.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cubebottom.GetComponent(typeof(CubeObject))).color != 1)){
					cubebottom.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (earthOnly == true && cubebottom.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cubebottom.GetComponent(typeof(CubeObject))).color == 5){
					cubebottom.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (cube_right != null && cube_right.transform.position.x < grid.cols && !cube_right.CompareTag("CubeBad") && !cube_right.CompareTag("Player")){
				if  (!earthOnly && !noFire){
					cube_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cube_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cube_right.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cube_right.GetComponent(typeof(CubeObject))).color != 1)){
					cube_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cube_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (earthOnly == true && cube_right.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cube_right.GetComponent(typeof(CubeObject))).color == 5){
					cube_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cube_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (cube_left != null && cube_left.transform.position.x >= 0 && !cube_left.CompareTag("CubeBad")&& !cube_left.CompareTag("Player")){
				if  (!earthOnly && !noFire){
					cube_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cube_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cube_left.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cube_left.GetComponent(typeof(CubeObject))).color != 1)){
					cube_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cube_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (earthOnly == true && cube_left.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cube_left.GetComponent(typeof(CubeObject))).color == 5){
					cube_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cube_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
			//if big bomb or kick with skull
			
			if (cubetop_left != null && cubetop_left.transform.position.z < grid.rows  && cubetop_left.transform.position.x >= 0 && !cubetop_left.CompareTag("CubeBad") && !cubetop_left.CompareTag("Player") && bigExplode){
				if  (!earthOnly && !noFire){
					cubetop_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cubetop_left.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cubetop_left.GetComponent(typeof(CubeObject))).color != 1)){
					cubetop_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (earthOnly == true && cubetop_left.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cubetop_left.GetComponent(typeof(CubeObject))).color == 5){
					cubetop_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (cubetop_right != null && cubetop_right.transform.position.z < grid.rows && cubetop_right.transform.position.x < grid.cols && !cubetop_right.CompareTag("CubeBad") && !cubetop_right.CompareTag("Player") && bigExplode){
				if  (!earthOnly && !noFire){
					cubetop_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cubetop_right.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cubetop_right.GetComponent(typeof(CubeObject))).color != 1)){
					cubetop_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (earthOnly == true && cubetop_right.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cubetop_right.GetComponent(typeof(CubeObject))).color == 5){
					cubetop_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubetop_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (cubebottom_left != null && cubebottom_left.transform.position.z >= 0 && cubebottom_left.transform.position.x >= 0 && !cubebottom_left.CompareTag("CubeBad") && !cubebottom_left.CompareTag("Player") && bigExplode){
				if  (!earthOnly && !noFire){
					cubebottom_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cubebottom_left.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cubebottom_left.GetComponent(typeof(CubeObject))).color != 1)){
					cubebottom_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (earthOnly == true && cubebottom_left.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cubebottom_left.GetComponent(typeof(CubeObject))).color == 5){
					cubebottom_left.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom_left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (cubebottom_right != null && cubebottom_right.transform.position.z >= 0 && cubebottom_right.transform.position.x < grid.cols && !cubebottom_right.CompareTag("CubeBad") && !cubebottom_right.CompareTag("Player") && bigExplode){
				if  (!earthOnly && !noFire){
					cubebottom_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (noFire == true && (cubebottom_right.GetComponent(typeof(CubeObject)) == null || ((CubeObject)cubebottom_right.GetComponent(typeof(CubeObject))).color != 1)){
					cubebottom_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}else if (earthOnly == true && cubebottom_right.GetComponent(typeof(CubeObject)) != null && ((CubeObject)cubebottom_right.GetComponent(typeof(CubeObject))).color == 5){
					cubebottom_right.SendMessage("Boom",SendMessageOptions.DontRequireReceiver);
					if (gemChain == true)
						cubebottom_right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Pushed runs every 0.1 s from Start. A resting bomb whose grid cell is empty or holds another
	/// object removes itself, so the grid decides whether the bomb survives; a sinking bomb, whose
	/// cell Sink freed, is left to finish its shrink.
	/// </summary>
	public void  Pushed (){
		var x = (int)(gameObject.transform.position.x+1);
		var z = (int)(gameObject.transform.position.z+1);
		// Off-board positions have no cell, so the check is skipped.
		if (x > grid.cols || x <= 0 || z > grid.rows || z <= 0 ){
			return;
		} else {
		// Only a resting bomb is checked, because mid-slide its position still maps to the cell
		// Kicked already cleared.
		if (transform.position == endPoint && !sinking){
			if (grid.grid[x,z] == null || grid.grid[x,z] != gameObject)
				KillObject();
		  }
        }
	}
	
	/// <summary>
	/// Starts a slide to spot at speeder units per second; the grid is not updated here and kicking
	/// is left as it is.
	/// </summary>
	public void  SetMove ( Vector3 spot  ){
		endPoint = spot;
		slide = true;
	}
	
	/// <summary>
	/// Jumps straight to spot without sliding; because position then equals endPoint, the next
	/// Pushed tick checks the cell at spot.
	/// </summary>
	public void  FastMove ( Vector3 spot  ){
		endPoint = spot;
		gameObject.transform.position = endPoint;
	}
	
	/// <summary>
	/// Only starts the explosion clip on the legacy Animation component; the grid is not changed
	/// here.
	/// </summary>
	public void  Boom (){
		animation.Play(explosion.name);
	}
	
	/// <summary>
	/// The cell is freed first so other objects can use it, while sinking keeps Pushed from
	/// destroying the bomb early. Update shrinks it to nothing within 0.5 s and KillObject removes
	/// it after 1 s, leaving the grid alone unless this bomb holds the cell again.
	/// </summary>
	public IEnumerator  Sink (){
		var x = (int)(gameObject.transform.position.x+1);
		var z = (int)(gameObject.transform.position.z+1);
		
		grid.grid[x,z] = null;
		
		growScale = 1;
		sinking = true;
		
		yield  return new WaitForSeconds(1);
		
		KillObject();
	}
	
	public void  HoleExplode (){
		// Destroys the bomb at once, with no explosion clip and no Boom messages to neighbours.
		KillObject();
	}
	
	public void  KillObject (){
		var x = (int)(gameObject.transform.position.x+1);
		var z = (int)(gameObject.transform.position.z+1);
		
		// The cell is cleared only if it still holds this bomb, so another object that has moved
		// in is not erased.
		if (grid.grid[x,z] == gameObject)
			grid.grid[x,z] = null;
		Destroy(gameObject);
	}
	
	public void  OnDestroy (){
		var x = (int)(gameObject.transform.position.x+1);
		var z = (int)(gameObject.transform.position.z+1);
		GameObject clone = null;
		// The particle appears only for a bomb marked by Grabbed, and only while the grid object
		// still exists and is enabled.
		if (grid != null && grid.enabled ==true && wasGrabbed){
			clone = (GameObject) Instantiate(explosionParticle,grid.locations[x,z],explosionParticle.transform.rotation);
			// ColorChange with 4 goes to the new particle object and every one of its children.
			clone.BroadcastMessage("ColorChange",4);
		}
	}
	
	public void  Grabbed (){
		wasGrabbed = true;
	}
    
    /// <summary>
    /// Set by a neighbouring explosion that has gemChain, so this bomb passes Chain on in turn when
    /// it explodes.
    /// </summary>
    public void Chain (){
        gemChain = true;
    }
    
    /// <summary>
    /// Flags are only ever set here, never cleared, so repeated calls add up. Type 2 gives both
    /// kick explosion and the diagonal blast, and any value outside 1 to 4 changes nothing.
    /// </summary>
    public void ChangeType ( int  bombType  ){
        switch(bombType)
        {
            case 1:
                kickExplode = true;
            break;
            case 2:
                kickExplode = true;
                bigExplode = true;
                break;
            case 3:
                noFire = true;
                break;
            case 4:
                earthOnly = true;
                break;
        }
    }
    
    /// <summary>
    /// Plays clip Switch 1 to Switch 4 on childBlock to match direction; nothing plays when
    /// childBlock is null or direction is outside 1 to 4.
    /// </summary>
    public void  Switch ( int direction  ){
		if (childBlock != null){
			switch (direction){
				case 1:
					childBlock.animation.Play("Switch 1");
				break;
				case 2:
					childBlock.animation.Play("Switch 2");
				break;
				case 3:
					childBlock.animation.Play("Switch 3");
				break;
				case 4:
					childBlock.animation.Play("Switch 4");
				break;
			}
		}	
    }
}
