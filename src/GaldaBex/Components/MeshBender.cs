/*
 * Bends a mesh around an axis by rewriting its vertices every frame, in edit mode too. OnEnable
 * remembers the filter's mesh as originMesh and swaps a copy into the filter; Update rebuilds the
 * copy's vertices from originMesh each time, so changes to rotate or fromPosition never stack on
 * earlier bends. bound gives the length over which the bend angle grows and is drawn as a box
 * while selected.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/MeshBender")]
    [ExecuteInEditMode]
    public class MeshBender : MonoBehaviour
    {
        public BendAxis axis = BendAxis.Y;
        [Range(-360, 360)]
        public float rotate;

        /// <summary>
        /// Picks the pivot that stays still: 0 puts it at local -bound/2 along the bend length, 0.5
        /// at the centre, 1 at +bound/2.
        /// </summary>
        [Range(0, 1)]
        public float fromPosition = 0.5f;

        /// <summary>
        /// Hidden but still serialized, so the link to the unbent source survives scene reloads.
        /// </summary>
        [HideInInspector]
        public Mesh originMesh;
        public Vector3 bound = new Vector3(10, 10, 10);

        // Update is called once per frame
        void Update()
        {
            if (originMesh == null)
                return;
            // The filter now holds the copy made in OnEnable, which is overwritten in place.
            Mesh mesh = GetComponent<MeshFilter>().sharedMesh;
            DeformModel(mesh, originMesh, true);
        }

        void DeformModel(Mesh moddedMesh, Mesh originalMesh, bool isSpherical)
        {
            Vector3[] vertexList = new Vector3[originalMesh.vertices.Length];
            // Reading vertices gives a new array, so editing it leaves originalMesh unchanged.
            vertexList = originalMesh.vertices;

            if (axis == BendAxis.Y)
            {
                float r = this.bound.z;
                for (int i = 0; i < vertexList.Length; i++)
                {
                    // With bound.z 10 and fromPosition 0.5, start is 0 and the pivot sits at z 0;
                    // with fromPosition 0, start is 5 and the pivot moves to z -5.
                    float start = Mathf.Lerp(r / 2, -r / 2, fromPosition);
                    float z = vertexList[i].z + start;
                    // The angle grows linearly from the pivot: with rotate 90 and r 10, a vertex
                    // at z 5 gets -22.5 degrees and one at z -5 gets +22.5.
                    float xrot = (-this.rotate / 2) * (z / r);
                    // cos(90 - a) equals sin(a), so z shifts by 2·y·sin(a), giving vertices off
                    // the axis a different radius.
                    z -= (2 * vertexList[i].y) * Mathf.Cos((90 - xrot) * Mathf.Deg2Rad);
                    vertexList[i].y += z * Mathf.Sin((xrot) * Mathf.Deg2Rad);
                    // Rotates the shifted point by the angle, then subtracts start so the pivot
                    // stays where it was.
                    vertexList[i].z = (z * Mathf.Cos((xrot) * Mathf.Deg2Rad)) - start;
                }
            }
            else if (axis == BendAxis.X)
            {
                // Same length and formula as Y, but the bend moves x instead of y.
                float r = this.bound.z;
                for (int i = 0; i < vertexList.Length; i++)
                {
                    float start = Mathf.Lerp(r / 2, -r / 2, fromPosition);
                    float z = vertexList[i].z + start;
                    float xrot = (-this.rotate / 2) * (z / r);
                    z -= (2 * vertexList[i].x) * Mathf.Cos((90 - xrot) * Mathf.Deg2Rad);
                    vertexList[i].x += z * Mathf.Sin((xrot) * Mathf.Deg2Rad);
                    vertexList[i].z = (z * Mathf.Cos((xrot) * Mathf.Deg2Rad)) - start;
                }
            }
            else if (axis == BendAxis.Z)
            {
                // Bends along X, so its length comes from bound.x and y moves in the X-Y plane.
                float r = this.bound.x;
                for (int i = 0; i < vertexList.Length; i++)
                {
                    float start = Mathf.Lerp(r / 2, -r / 2, fromPosition);
                    float x = vertexList[i].x + start;
                    float yrot = (-this.rotate / 2) * (x / r);
                    x -= (2 * vertexList[i].y) * Mathf.Cos((90 - yrot) * Mathf.Deg2Rad);
                    vertexList[i].y += x * Mathf.Sin((yrot) * Mathf.Deg2Rad);
                    vertexList[i].x = (x * Mathf.Cos((yrot) * Mathf.Deg2Rad)) - start;
                }
            }

            moddedMesh.vertices = vertexList;
            // Bounds and normals are rebuilt so culling and lighting follow the bent shape.
            moddedMesh.RecalculateBounds();
            moddedMesh.RecalculateNormals();
        }

        void OnDrawGizmosSelected()
        {
            if (originMesh == null)
            {
                return;
            }
            // Drawing in local space makes the box follow the object's position, rotation and
            // scale.
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.DrawWireCube(new Vector3(0, 0, 0), bound);
        }

        void OnEnable()
        {
            if (originMesh == null)
            {
                // On first enable the mesh currently in the filter becomes the unbent source.
                originMesh = GetComponent<MeshFilter>().sharedMesh;
            }
            // A copy keeps the source mesh unchanged; it is made while the filter still holds
            // originMesh, so a later enable reuses it, and the copy keeps its name.
            if (GetComponent<MeshFilter>().sharedMesh == originMesh)
            {
                Mesh mesh = Instantiate(originMesh) as Mesh;
                mesh.name = originMesh.name;
                gameObject.GetComponent<MeshFilter>().mesh = mesh;
            }
        }
    }
}
