/*
 * Orders sprites by height. Start gathers the child renderers on the Ground, Air or Effect sorting
 * layers together with their original sortingOrder. sorting then rewrites each order from the
 * object's y position, and LateUpdate repeats this after a move when autoSort is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GGSorting : MonoBehaviour
{
    // Start is called before the first frame update
    public List<Renderer> lstRender = new List<Renderer>();
    List<int> sortLayer = new List<int>();
    public int level = 1;
    public bool autoSort;
    void Start()
    {
        getAllRender(transform);
        sorting();
    }
    Vector3 lastPos;
    public void sorting()
    {
        lastPos = transform.position;
        for (int i = 0; i < lstRender.Count; i++)
        {
            // Higher objects get lower orders, and the original order is kept as an offset.
            // Example: y = 2.5 and original order 3 give 1000 - 250 + 3 = 753.
            lstRender[i].sortingOrder = 1000 - (int) (transform.position.y * 100) + sortLayer[i];
        }
    }
    public void getAllRender(Transform trans)
    {
        Renderer own = trans.GetComponent<Renderer>();
        if (own != null)
        {
            if (own.sortingLayerName.Equals("Ground") || own.sortingLayerName.Equals("Air") || own.sortingLayerName.Equals("Effect"))
            {
                lstRender.Add(own);
                // sortLayer stays parallel to lstRender, holding one original order per index.
                sortLayer.Add(own.sortingOrder);
            }
            
        }
        for (int i = 0; i < trans.childCount; i++) {
            if(trans.GetChild(i).childCount > 0) {
                getAllRender(trans.GetChild(i));
            }
            Renderer child = trans.GetChild(i).GetComponent<Renderer>();
            if (child != null) {
                if (child.sortingLayerName.Equals("Ground") || child.sortingLayerName.Equals("Air") || child.sortingLayerName.Equals("Effect"))
                {
                    lstRender.Add(child);
                    sortLayer.Add(child.sortingOrder);
                }
               
            }
        }
    }
    private void LateUpdate()
    {
        if (autoSort && lastPos != transform.position)
        {
            sorting();
        }
    }
}
