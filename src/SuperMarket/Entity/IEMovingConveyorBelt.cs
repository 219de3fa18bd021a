/*
 * Builds a one-quad mesh from four corner transforms and makes the belt look as if it moves by
 * shifting the texture's horizontal UVs. Init must run before Move, because it creates the
 * vertices, the UVs and the mesh that Move edits.
 */
using System.Collections.Generic;
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEMovingConveyorBelt : IEntity
    {
        private MeshFilter meshFilter;

        private Mesh mesh;

        public Transform topLeft;

        public Transform bottomLeft;

        public Transform bottomRight;

        public Transform topRight;

        private List<Vector2> origUVs;

        public override void Init()
        {
            meshFilter = GetComponent<MeshFilter>();
            mesh = meshFilter.mesh;
            List<Vector3> list = new List<Vector3>();
            list.Add(topLeft.localPosition);
            list.Add(bottomLeft.localPosition);
            list.Add(bottomRight.localPosition);
            list.Add(topRight.localPosition);
            mesh.SetVertices(list);
            origUVs = new List<Vector2>();
            // The UV order matches the vertex order above: top-left, bottom-left, bottom-right,
            // top-right.
            origUVs.Add(new Vector2(0f, 1f));
            origUVs.Add(new Vector2(0f, 0f));
            origUVs.Add(new Vector2(1f, 0f));
            origUVs.Add(new Vector2(1f, 1f));
            mesh.SetUVs(0, origUVs);
            // Two triangles, 0-2-1 and 0-3-2, cover the quad between the four corners.
            int[] triangles = new int[6] { 0, 2, 1, 0, 3, 2 };
            mesh.SetTriangles(triangles, 0);
            mesh.UploadMeshData(markNoLongerReadable: false);
        }

        public void Move(float x)
        {
            // The distance is divided by the signed width (left minus right) to turn it into a UV
            // offset; with corners at x = -1 and 1, a move of 0.5 shifts each u by -0.25.
            x /= topLeft.localPosition.x - topRight.localPosition.x;
            Vector2[] uv = mesh.uv;
            for (int i = 0; i < origUVs.Count; i++)
            {
                uv[i].x += x;
            }
            mesh.uv = uv;
        }
    }
}
