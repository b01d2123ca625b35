using UnityEngine;
using UnityEngine.UI;

//Knock image, eg: use for achievemnt button
[RequireComponent(typeof(PolygonCollider2D))]
public class NonRectangularButtonImage : Image
{
    PolygonCollider2D areaPolygon;

    protected NonRectangularButtonImage()
    {
        useLegacyMeshGeneration = true;  //delete graphic
    }

    private PolygonCollider2D Polygon
    {
        get
        {
            if (areaPolygon != null)
            {
                return areaPolygon;
            }

            areaPolygon = GetComponent<PolygonCollider2D>();

            return areaPolygon;
        }
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }

    //whenever the system needs to determine, whether your raycast(click) has hit part of the image.
    //in our case we want the default behaviour to be overwritten so it only reacts if the mouse actually
    //hits the visible parts of our image.
    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return Polygon.OverlapPoint(eventCamera.ScreenToWorldPoint(screenPoint));
    }

}
