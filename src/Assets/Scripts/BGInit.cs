/*
 * Lays a grid of background tiles centred on the origin and tints its outer band gray. After a
 * room is joined, it scatters item prefabs over an inner area and then keeps adding more every 30
 * seconds. Start builds the tiles and sets the spawn half-extents width0 and height0, which
 * CreatePrefab and Spawn both read, so spawning has to come after Start. Every tile and every
 * spawned item is parented to this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGInit : MonoBehaviour {
    public GameObject BG;
    public float width;
    public float height;
    public int width_number;
    public int height_number;
    public int[] itemnum;
    public GameObject[] item;
    private float width0;
    private float height0;
    public GameObject Invisiablewalls;
    

    void Start () {
        CreateBG();
        // Spawn half-extent is five sixths of the grid half-width, minus 1; for example width 2
        // and width_number 12 give 24*5/6-1 = 19, so items land within ±19.
        width0 = width*width_number*5/6-1;
        height0 = height*height_number*5/6-1;
	}
	
    void CreateBG()
    {
        // Starts at the bottom-left corner; each loop runs 2n+1 times, so tiles run from -n*width
        // to +n*width inclusive.
        Vector3 temp = new Vector3(-width_number * width, -height_number * height);
        for (int i = 0; i <= 2 * width_number; i++)
        {
            for (int j = 0; j <= 2 * height_number; j++)
            {
                GameObject clone = Instantiate(BG, temp, Quaternion.identity);
                // Tiles within 9 units of a side edge, or 9.5 of the top or bottom, are grayed.
                // With edges at ±24, that is x ≤ -15 or x ≥ 15.
                if (temp.x <= -width_number * width + 9
                    || temp.x >= width_number * width - 9
                    || temp.y <= -height_number * height + 9.5
                    || temp.y >= height_number * height - 9.5
                    )
                {
                    clone.GetComponent<SpriteRenderer>().color = Color.gray;
                }

                clone.transform.parent=this.gameObject.transform;
                temp.y += height;
            }
            temp.x += width;
            // Back to the bottom row for the next column.
            temp.y = -height_number * height;
        }
    }

    private void OnJoinedRoom(){
        CreatePrefab();
    }
    private  void CreatePrefab(){
        Instantiate(Invisiablewalls, Vector3.zero, Quaternion.identity);
        for(int i=0;i<item.Length;i++){
            // itemnum[i] is how many of item[i] to place, so itemnum needs at least as many
            // entries as item.
            for(int j=0;j<itemnum[i];j++){
                Vector3 temp = new Vector3(Random.Range(-width0,width0),Random.Range(-height0,height0),0);
                GameObject clone = Instantiate(item[i],temp, Quaternion.identity);
                clone.transform.parent=this.gameObject.transform;
            }
        }
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn(){
        yield return new WaitForSeconds(30);
        for (int i = 0; i < item.Length; i++)
        {
            // Adds a tenth of each count, using integer division, so a count below 10 adds none.
            for (int j = 0; j < itemnum[i] / 10; j++)
            {
                Vector3 temp = new Vector3(Random.Range(-width0, width0), Random.Range(-height0, height0), 0);
                GameObject clone = Instantiate(item[i], temp, Quaternion.identity);
                clone.transform.parent = this.gameObject.transform;
            }
        }

        // Restarts itself, so a batch is added every 30 seconds for as long as this object lives.
        StartCoroutine(Spawn());
    }
}
