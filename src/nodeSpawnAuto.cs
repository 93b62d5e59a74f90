/*
 * Self-running node expansion: waitTime after being enabled, a node reports the floor count to
 * moduleCounter and drops out if a ray finds its cell filled. Otherwise, while fewer than
 * targetAmount floors exist, it places a random module at a random angle from rotationAngle,
 * spawns nodes 20 units away on four sides where nothing lies below, and removes itself 0.15
 * seconds later. The first node to see the target reached calls Finish, which sets timeScale to 0.
 */
using UnityEngine;

public class nodeSpawnAuto : MonoBehaviour {

    public GameObject[] modules;
    public GameObject node;

    public bool freeSpace;

    Vector3 down;
    public float waitTime = 0.25f;
    public float [] rotationAngle;
    public moduleCounter MCS;
    public int targetAmount;
    GameObject[] GOs;

	// Use this for initialization
	void OnEnable () {
        // This node's down in world space, taken once on enable.
        down = transform.TransformDirection(Vector3.down);
        // Invoke runs on scaled time, so after Finish sets timeScale to 0 a pending Gen never
        // fires.
        Invoke("Gen", waitTime);
    }

    void Gen()
    {
        // Counts every floor in the scene on each call, so the total covers all nodes' work.
        GOs = GameObject.FindGameObjectsWithTag("floor");
        MCS.Progress(GOs.Length);

        // Another node of the same wave may have filled this cell already; this one then goes.
        if (Physics.Raycast(new Vector3(transform.localPosition.x, transform.localPosition.y + 0.5f, transform.localPosition.z), down, 5))
        {
            DestroyThis();
            return;
        }

        // Any scale other than exactly 1 leaves this node idle; after Finish no later node reaches
        // either branch, so Finish runs once.
        if (Time.timeScale == 1 && GOs.Length < targetAmount)
        {
            // Nodes are instantiated without a parent, so localPosition equals the world position
            // here.
            Instantiate(modules[Random.Range(0, modules.Length)], new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z), Quaternion.Euler(new Vector3(0, rotationAngle[Random.Range(0, rotationAngle.Length)],0)));
            Spawn1();
            Spawn2();
            Spawn3();
            Spawn4();
            Invoke("DestroyThis", 0.15f);
        }
        else if (Time.timeScale == 1)
        {
            // Leaves this node alive.
            MCS.Finish();
        }
    }

    public void Spawn1()
    {
        // Ray from 0.5 above the neighbour cell, 5 units down; a hit means the cell is taken and
        // no node is made.
        if (!Physics.Raycast(new Vector3(transform.localPosition.x, transform.localPosition.y + 0.5f, transform.localPosition.z - 20), down, 5))
        {
            Instantiate(node, new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 20), Quaternion.identity);
        }
    }

    public void Spawn2()
    {
        if (!Physics.Raycast(new Vector3(transform.localPosition.x, transform.localPosition.y + 0.5f, transform.localPosition.z + 20), down, 5))
        {
            Instantiate(node, new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 20), Quaternion.identity);
        }
    }

    public void Spawn3()
    {
        if (!Physics.Raycast(new Vector3(transform.localPosition.x - 20, transform.localPosition.y + 0.5f, transform.localPosition.z), down, 5))
        {
            Instantiate(node, new Vector3(transform.localPosition.x - 20, transform.localPosition.y, transform.localPosition.z), Quaternion.identity);
        }
    }

    public void Spawn4()
    {
        if (!Physics.Raycast(new Vector3(transform.localPosition.x + 20, transform.localPosition.y + 0.5f, transform.localPosition.z), down, 5))
        {
            Instantiate(node, new Vector3(transform.localPosition.x + 20, transform.localPosition.y, transform.localPosition.z), Quaternion.identity);
        }
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
