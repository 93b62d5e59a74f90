/*
 * Grid node for triggered generation: SpawnInit places a random module from nodeVars.modules here
 * unless a layer-14 collider lies below, then SpawnAllNodes creates nodes 20 units away on each
 * side where the space below is empty and removes this node. Nothing here runs on its own;
 * SpawnInit must be called.
 */
using UnityEngine;

public class nodeSpawn : MonoBehaviour {

    public GameObject node;
    public bool rotate;
    RaycastHit hit;
    GameObject n1, n2, n3, n4;

	public void SpawnInit()
    {
        // Box of half-size 1, 5 units under the node, tested only against layer 14.
        if (!Physics.CheckBox(transform.position - Vector3.up * 5, Vector3.one, Quaternion.identity, (1 << 14)) )
        {
            Quaternion rot;

            if (rotate)
            {
                // Gives 0, 90, 180 or 270 degrees; the int Range excludes 4.
                rot = Quaternion.Euler(0, 90 * Random.Range(0, 4), 0);    
            }
            else
            {
                rot = Quaternion.identity;
            }

            // nodeVars.modules is null until nodeVars.Start has run.
            Instantiate(nodeVars.modules[Random.Range(0, nodeVars.modules.Length)], transform.position, rot);
            SpawnAllNodes();
        }
    }

    public void SpawnAllNodes()
    {
        // These checks cover all layers, unlike SpawnInit, so any collider 5 units under a
        // neighbour cell blocks a node there.
        if (!Physics.CheckBox(transform.position + new Vector3(0, -5, -20), Vector3.one, Quaternion.identity))
        {
            n1 = Instantiate(node, transform.position + new Vector3(0, 0, -20), Quaternion.identity);
            n1.name = "node1";
        }

        if (!Physics.CheckBox(transform.position + new Vector3(0, -5, 20), Vector3.one, Quaternion.identity))
        {
            n2 = Instantiate(node, transform.position + new Vector3(0, 0, 20), Quaternion.identity);
            n2.name = "node2";
        }

        if (!Physics.CheckBox(transform.position + new Vector3(-20, -5, 0), Vector3.one, Quaternion.identity))
        {
            n3 = Instantiate(node, transform.position + new Vector3(-20, 0, 0), Quaternion.identity);
            n3.name = "node3";
        }

        if (!Physics.CheckBox(transform.position + new Vector3(20, -5, 0), Vector3.one, Quaternion.identity))
        {
            n4 = Instantiate(node, transform.position + new Vector3(20, 0, 0), Quaternion.identity);
            n4.name = "node4";
        }

        // Reached only after a module is placed, so a node whose cell was occupied stays.
        Destroy(gameObject);
    }
}
