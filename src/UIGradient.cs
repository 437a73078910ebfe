/*
 * Mesh effect that colours a UI graphic's vertices from a Gradient along Y or X. It first scans
 * the vertex stream for the extremes on the chosen axis. It then maps each vertex to (position -
 * min) / (max - min) - Offset and writes the gradient colour at that point back through the
 * VertexHelper.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGradient : BaseMeshEffect
{
    public Type GradientType;
    [Range(-1f, 1f)]
    public float Offset = 0f;
    public Gradient gradient;
    public enum Type { Vertical, Horizontal };

    /// <summary>
    /// Reused across calls so a mesh rebuild does not allocate a new list.
    /// </summary>
    List<UIVertex> vertexList = new List<UIVertex>();
    public override void ModifyMesh(VertexHelper helper)
    {
        if (!IsActive() || helper.currentVertCount == 0)
            return;

        vertexList.Clear();

        helper.GetUIVertexStream(vertexList);

        int nCount = vertexList.Count;
        switch (GradientType)
        {
            case Type.Vertical:

                float uiElementHeight = vertexList[0].position.y;
                float topY = vertexList[0].position.y;
                float bottomY = vertexList[0].position.y;

                float y = 0;
                // The extremes start at vertex 0 and the loop stops before index 0, so every
                // vertex is compared once; the else-if misses nothing, since top is never below
                // bottom.
                for (int i = nCount - 1; i >= 1; i--)
                {
                    y = vertexList[i].position.y;
                    if (y > topY)
                    {
                        topY = y;
                    }
                    else if (y < bottomY)
                    {
                        bottomY = y;
                    }
                }

                // Stores the reciprocal of the height so each vertex needs one multiply, e.g. top
                // 50 and bottom -50 give 0.01, and a vertex at y 0 maps to 0.5.
                uiElementHeight = 1f / (topY - bottomY);

                UIVertex uiVertex = new UIVertex();
                for (int i = 0; i < helper.currentVertCount; i++)
                {
                    helper.PopulateUIVertex(ref uiVertex, i);
                    // Offset shifts where the gradient is sampled, e.g. with Offset 0.2 the vertex
                    // at y 0 above samples 0.3.
                    uiVertex.color = gradient.Evaluate((uiVertex.position.y - bottomY) * uiElementHeight - Offset);
                    helper.SetUIVertex(uiVertex, i);
                }
                break;

            case Type.Horizontal:

                float uiElementWidth = vertexList[0].position.x;
                float rightX = vertexList[0].position.x;
                float leftX = vertexList[0].position.x;

                float x = 0;
                for (int i = nCount - 1; i >= 1; i--)
                {
                    x = vertexList[i].position.x;
                    if (x > rightX)
                    {
                        rightX = x;
                    }
                    else if (x < leftX)
                    {
                        leftX = x;
                    }
                }


                uiElementWidth = 1 / (rightX - leftX);

                UIVertex uiVertex1 = new UIVertex();

                for (int i = 0; i < helper.currentVertCount; i++)
                {
                    helper.PopulateUIVertex(ref uiVertex1, i);
                    // Same mapping on X: the left edge maps to 0 and the right edge to 1, each
                    // minus Offset.
                    uiVertex1.color = gradient.Evaluate((uiVertex1.position.x - leftX) * uiElementWidth - Offset);
                    helper.SetUIVertex(uiVertex1, i);
                }
                break;
        }
    }
}
