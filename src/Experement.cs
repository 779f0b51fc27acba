/*
 * Dents a mesh where something hits it. For each contact, every vertex within one local unit of
 * the contact point is pushed along the collision's relative velocity, converted into local space,
 * by a tenth of that vector. The list of hit indices is rebuilt on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class Experement : MonoBehaviour {

    List<int> tmpV;
    Mesh mesh;
    
    public MeshFilter meshFF;

	// Use this for initialization
	void Start () {
        tmpV = new List<int>();
        mesh = meshFF.mesh;
	}


    void crash(Vector3 point, Vector3 normal, Vector3 coll)
    {
        Vector3[] vertices = mesh.vertices;

        // Vertices are stored in local coordinates, so the point and the velocity are converted
        // first; the vector conversion ignores position and applies only rotation and scale.
        point = transform.InverseTransformPoint(point);
        coll = transform.InverseTransformVector(coll);


        tmpV.Clear();
        for(int i = 0; i < mesh.vertexCount; ++i)
        {
            if(Vector3.Distance(vertices[i], point) < 1)
            {
                tmpV.Add(i);
            }
        }

        foreach(int index in tmpV)
        {
            // Example: a local relative velocity of (0,0,-5) moves each nearby vertex by
            // (0,0,-0.5).
            vertices[index] += coll * 0.1f;
        }

        // Unity's vertices getter returns a copy, so the edited array has to be assigned back for
        // the dent to appear.
        mesh.vertices = vertices;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            Debug.DrawRay(contact.point, contact.normal, Color.white);
            print("2222");
            crash(contact.point, contact.normal, collision.relativeVelocity);
        }

        if (collision.relativeVelocity.magnitude > 2)
        {
            print("111");
        }
    }
}
