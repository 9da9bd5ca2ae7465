/*
 * Tracks the stars held by one numbered zone, where each slot has a star object and optionally a
 * grey object, and mirrors count changes to a shared StarManager. Enabling hides every star, then
 * shows the first starCount and, outside zone 0, hides grey objects from unlockedCount up. A drop
 * comes in through OnEZDragDrop and goes to dropProcedure, which checks room and tag, notifies the
 * star's StarBrain and, when accepted, calls AddStar to light the next free slot. Zone 0 doubles
 * as a pool that takes stars beyond its slots as extras.
 */
using UnityEngine;

public class StarZoneTrigger: MonoBehaviour
{
    public StarManager starManager;
    public int starZone;
    public GameObject[] star;
    public GameObject[] starGrey;
    public int starCount;   // count the number of stars in the zone
    public int unlockedCount;
    /// <summary>
    /// Parallel to star: entry x is true while star[x] is shown, and activateStars uses it to find
    /// the next free slot.
    /// </summary>
    public bool[] starActive;   // show/hide the stars

	// Use this for initialization
	void Start ()
    {
        
    }

    void OnEnable()
    {        
        HideStars();        
    }

    private void HideStars()
    {
        // Resets every slot to hidden before ShowStars runs, so re-enabling shows exactly the
        // counted stars.
        for (int x = 0; x < star.Length; x++)
        {
            star[x].SetActiveRecursively(false);
            starActive[x] = false;
        }

        ShowStars();
    }

    public void UnlockStars()
    {
        for (int x = 0; x <= unlockedCount; x++)
        {
            if (unlockedCount >= starGrey.Length)
            {
                break;
            }

            if(starGrey[x] != null)
            {
                setActiveStarGrey(x, true);
            }
        }
    }

    private void ShowStars()
    {
        for (int x = 0; x < starCount; x++)
        {
            if (x >= star.Length)
                break;

            star[x].SetActiveRecursively(true);
            starActive[x] = true;
        }

        if (starZone != 0)
        {
            // With 5 slots and unlockedCount 2, grey objects 4, 3 and 2 are hidden; zone 0 keeps
            // all of its grey objects.
            for (int x = (star.Length - 1); x >= unlockedCount && x >= 0; x--)
            {
                setActiveStarGrey(x, false);
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    public void LoadStars()
    {
        // Pushes this zone's count into the manager; for zone 0, stars beyond the slots become
        // extras, so starCount 7 with 5 slots gives extraStars 2.
        starManager.starCount[starZone] = starCount;
        if(starZone == 0 && starCount > star.Length)
        {
            starManager.extraStars = starCount - star.Length;
            starManager.setExtraTextEnabled(true);
        }

        for (int x = 0; x < starCount; x++)
        {
            if (x >= star.Length)
                break;

            // Deactivating and then reactivating makes an already visible star go through disable
            // and enable again.
            star[x].SetActiveRecursively(false);
            star[x].SetActiveRecursively(true);
            starActive[x] = true;            
        }
    }

    public void SubtractStar()
    {
        starManager.SubtractStar(starZone);                              
        starCount -= 1;

        // Clamps at zero so repeated removals never leave a negative count.
        if (starCount < 0)
            starCount = 0;                 
    }

    public void AddStar()
    {       
        starManager.AddStar(starZone);                
        activateStars();
    }

    public void activateStars()
    {
        // Lights only the first hidden slot on each call; if every slot is already shown, nothing
        // changes.
        for (int x = 0; x < star.Length; x++)
        {
            if (!starActive[x])
            {
                star[x].SetActiveRecursively(true);
                setActiveStarGrey(x, true);
                starActive[x] = true;
                
                break;
            }
        }
    }

    public void setActiveStarGrey(int index, bool active)
    {
        if (starGrey != null && starGrey.Length > 0)
        {
            starGrey[index].SetActiveRecursively(active);            
        }
    }

    public void AddStarPool(int starPoolCount)
    {
        // Fills slots from 0 upward, adding one manager count per slot, until the slots or the
        // pool run out; a pool of 3 with 5 slots fills slots 0 to 2.
        for (int x = 0; x < star.Length && starPoolCount > 0; x++, starPoolCount--)
        {
            starManager.AddStar(starZone);

            star[x].SetActiveRecursively(true);
            setActiveStarGrey(x, true);
            starActive[x] = true;
        }
    }

    public void FillStars()
    {
        // Counts down a copy of starCount, so the field itself stays unchanged.
        for (int x = 0, y = starCount; x < star.Length && y > 0; x++, y--)
        {
            starManager.AddStar(starZone);

            star[x].SetActiveRecursively(false);
            star[x].SetActiveRecursively(true);
            setActiveStarGrey(x, true);
            starActive[x] = true;
        }
    }

    public void dropProcedure(GameObject droppedStar)
    {        
        StarBrain sb = droppedStar.GetComponent<StarBrain>();

        if (sb != null)
        {            
            int sourceZone = sb.starZone.starZone;            

            // A drop is taken only while the zone has room in its unlocked slots (unlockedCount is
            // the index of the last one) and the star comes from an object with a different tag.
            // Past its slots only the pool takes a star, as an extra.
            if (unlockedCount >= starCount && gameObject.tag != droppedStar.tag)
            {
                if (starCount < star.Length)
                {
                    sb.starDrop();

                    if (starZone != 0)
                    {                            
                        // A star dragged out of the pool zone is paid for from the manager's
                        // extras; if takeExtraStar succeeds, the star gets DelayedActivate and its
                        // source slot is marked active again.
                        if (sourceZone == 0)
                        {                                                   
                            if (starManager.takeExtraStar() == true)
                            {
                                sb.DelayedActivate();
                                sb.starZone.starActive[sb.starNumber] = true;
                            }
                        }

                        if (starCount > star.Length - 1)
                        {
                            starCount = star.Length - 1;
                        }
                    }

                    AddStar();
                }
                else if (starZone == 0)
                {
                    sb.starDrop();                    
                    AddStar();
                }
            }                
        }
        else
        {
            Debug.LogError("dropProcedure - Parameter requires a StarBrain.");
        }
    }

    void OnEZDragDrop(EZDragDropParams parms)
    {
        // Only the Dropped event is handled; other drag events are ignored.
        if (parms.evt == EZDragDropEvent.Dropped)
        {
            dropProcedure(parms.dragObj.gameObject);
        }
    }
}
