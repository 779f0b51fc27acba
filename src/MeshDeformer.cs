/*
 * Deforms this object's meshes when it is hit and handles crushing. On a fast enough collision,
 * the relative velocity is damped by how much the contact faces the object's up axis and turned
 * into a local push vector. Each mesh then moves vertices near every contact, capped at
 * maximumDamage from a lazily captured original shape. Crush first activates crushers one per call
 * while a random budget lasts, then unparents this object and pushes the given object's rigidbody.
 */
using UnityEngine;

public class MeshDeformer : MonoBehaviour {

    /// <summary>
    /// One mesh's vertex positions as first captured; this is the baseline for the damage cap.
    /// </summary>
    private struct originalMeshVerts {
        public Vector3[] meshVerts;
    }

    private originalMeshVerts[] originalMeshData;

    public MeshFilter[] deformableMeshFilters;

    /// <summary>
    /// Hits with a relative speed below this cause no deformation.
    /// </summary>
    private float minimumCollisionForce = 0.5f;
    public float damageMultiplier = 1.0f;

    public bool useDamage = true;

    public float maximumDamage = 0.5f;

    public float bounceCoefficient = 0;

    public float randomizeVertices = 1.0f;

    private Vector3 localVector;

    public float damageRadius = 0.5f;

    [HideInInspector]
    public bool sleep = true;


    public short pressThreshold;
    private int crusherIndex;
    public GameObject[] crushers;   //Specify the tyne that extrudes from the body when it crashes
    public AudioSource scrapSound;
    public AudioSource destroySound;

    private void Start() {
        // The int overload of Random.Range excludes the upper bound, so this gives 3, 4 or 5
        // crusher activations.
        pressThreshold = (short)Random.Range(3, 6);
        Debug.Log(pressThreshold);
    }

    private void LoadOriginalMeshData()
    {
        // The snapshot is taken on the first damaging hit. Reading MeshFilter.mesh gives each
        // filter its own mesh instance, so the edits do not touch the shared asset.
        originalMeshData = new originalMeshVerts[deformableMeshFilters.Length];
        for (int i = 0; i < deformableMeshFilters.Length; i++)
        {
            originalMeshData[i].meshVerts = deformableMeshFilters[i].mesh.vertices;
        }
    }

    private void DeformMesh(Mesh mesh, Vector3[] originalMesh, Collision collision, float cos, Transform meshTransform, float MeshScale)
    {
        ContactPoint[] contactPoints = collision.contacts;

        Vector3[] vertices = mesh.vertices;

        for (int cp = 0; cp < contactPoints.Length; cp++)
        {
            // Contacts are moved into the mesh's own space, and each contact adds its own dent, so
            // nearby contacts compound.
            Vector3 contactPoint = meshTransform.InverseTransformPoint(contactPoints[cp].point);

            for (int i = 0; i < vertices.Length; i++)
            {
                if ((contactPoint - vertices[i]).magnitude < damageRadius)
                {
                    // Displacement falls off linearly from full at the contact to zero at
                    // damageRadius, scaled by cos, plus jitter of length randomizeVertices/500.
                    // Example: radius 0.5 with a vertex 0.25 away and cos 1 moves it half of
                    // localVector.
                    vertices[i] += ((localVector * ((damageRadius - (contactPoint - vertices[i]).magnitude) / damageRadius) * cos) + (Random.onUnitSphere * (randomizeVertices / 500)));
                    
                    //Limit deformation so it doesn't go too far
                    if (maximumDamage > 0) {
                        // Example: with maximumDamage 0.5, a vertex 0.8 from its original spot is
                        // pulled back to 0.5 along the same direction. Zero or less disables the
                        // cap.
                        if ((vertices[i] - originalMesh[i]).magnitude > maximumDamage) {
                            vertices[i] = (originalMesh[i] + ((vertices[i] - originalMesh[i]).normalized * maximumDamage));
                        }
                    }
                }
            }

        }

        mesh.vertices = vertices;
        // Normals and bounds are recomputed so lighting and culling follow the new shape.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }


    private void OnCollisionEnter(Collision collision) {

        if (collision.contacts.Length < 1) return;

        if (collision.relativeVelocity.magnitude < minimumCollisionForce)
            return;

        if (useDamage) {
            
            // remove velocity along normal
            Vector3 flatVelocity = collision.relativeVelocity;

            // Scales the whole velocity, not just one component: a contact normal parallel to up
            // (dot 1) zeroes it, and a side hit (dot 0) keeps all of it.
            flatVelocity *= 1 - Mathf.Abs(Vector3.Dot(transform.up, collision.contacts[0].normal));

            // This is 1 for a head-on hit and 0 for a glancing one; a zero velocity normalizes to
            // zero, which also gives 0.
            float cos = Mathf.Abs(Vector3.Dot(collision.contacts[0].normal, flatVelocity.normalized));

            Debug.Log("here: " + flatVelocity.magnitude);

            sleep = false;

            // Example: a flattened speed of 10 with multiplier 1 gives a 0.2-unit local push.
            localVector = transform.InverseTransformDirection(flatVelocity) * (damageMultiplier/ 50);

            if (originalMeshData == null) {
                LoadOriginalMeshData();
            }

            for (int i = 0; i < deformableMeshFilters.Length; i++)
            {
                // Dividing by the mesh's world x scale makes larger-scaled meshes move fewer local
                // units for the same hit.
                DeformMesh(deformableMeshFilters[i].mesh, originalMeshData[i].meshVerts, collision, cos / deformableMeshFilters[i].transform.lossyScale.x, deformableMeshFilters[i].transform, deformableMeshFilters[i].transform.lossyScale.x);
            }
        }
    }
    
    
    public void Crush(MeshFilter filter, GameObject go)
    {
        // Objects tagged Weel skip the crusher stage and detach on the first call.
        if (pressThreshold > 0 && tag != "Weel")
        {
            // crusherIndex is never reset, so crushers needs at least as many entries as the
            // starting pressThreshold.
            crushers[crusherIndex].SetActive(true);
            ++crusherIndex;
            pressThreshold--;
            if (scrapSound)
                scrapSound.Play();
        }
        else
        {
            Debug.Log("asdfsadfsadf");
            // With no rigidbody on go the call just returns; pressThreshold is already 0, so later
            // calls come back here.
            Rigidbody  rigidbody = go.GetComponent<Rigidbody>();
            if (!rigidbody)
                return;

            if (rigidbody.isKinematic)
            {
                rigidbody.isKinematic = false;
            }
            gameObject.transform.parent = null;
            if (!go.GetComponent<HoodCar>())
            {
                if (go.GetComponent<DoorCar>() == null)
                {
                    // A Weel object named Migalka also gets the downward push below, for a net
                    // local force of 500 up.
                    if(tag == "Weel" && name == "Migalka")
                    {
                        rigidbody.AddRelativeForce(new Vector3(0, 1000, 0));
                    }
                    if (tag == "Weel")
                    {
                        rigidbody.AddRelativeForce(new Vector3(0, -500, 0));
                    }
                    else
                    {
                        rigidbody.AddRelativeForce(new Vector3(500, 0, 0));
                    }
                }
                else
                {
                    // Doors are pushed along local x: negative when leftRightDoor is set, positive
                    // otherwise.
                    if (go.GetComponent<DoorCar>().leftRightDoor)
                    {
                        rigidbody.AddRelativeForce(new Vector3(-500, 0, 0));
                    }
                    else
                    {
                        rigidbody.AddRelativeForce(new Vector3(500, 0, 0));
                    }
                }
            }
            else
            {
                rigidbody.AddRelativeForce(new Vector3(0, 500, 0));
            }

            if (destroySound)
                destroySound.Play();
        }
    }
}
