/*
 * Sets render queues on the renderer's shared materials at start, affecting every object sharing
 * them.
 */
using UnityEngine;



[RequireComponent(typeof(Renderer))]
[AddComponentMenu("Effects/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	public int[] queues;
    public int queue = 1;

	protected void Start () {
		if (GetComponent<Renderer>()==null || GetComponent<Renderer>().sharedMaterial==null || queues == null)
            return;
		GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
        // queues[0] overrides queue, because sharedMaterial is the first shared material; surplus
        // entries on either side are ignored.
        for (int i = 0; i < queues.Length && i < GetComponent<Renderer>().sharedMaterials.Length; i++)
		    GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
    }
}
