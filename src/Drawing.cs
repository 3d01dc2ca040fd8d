/*
 * Draws a line in immediate-mode GUI by stretching and rotating a 1 by 1 texture through the GUI
 * matrix, so calls belong in OnGUI. Overloads fill in GUI.contentColor and width 1; the Rect form
 * runs from its top-left corner to the opposite corner.
 */
using UnityEngine;

public class Drawing{
    
    public static Texture2D lineTex;
 
    public static void DrawLine(Rect rect) { DrawLine(rect, GUI.contentColor, 1.0f); }
    public static void DrawLine(Rect rect, Color color) { DrawLine(rect, color, 1.0f); }
    public static void DrawLine(Rect rect, float width) { DrawLine(rect, GUI.contentColor, width); }
    public static void DrawLine(Rect rect, Color color, float width) { DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine(pointA, pointB, GUI.contentColor, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine(pointA, pointB, color, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine(pointA, pointB, GUI.contentColor, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
         Matrix4x4 oldMatrix = GUI.matrix;
 
         if( !lineTex ) { lineTex = new Texture2D(1, 1); }
 
         Color oldColor = GUI.color;
         GUI.color = color;
 
         // Vector3.Angle yields 0 to 180 degrees, so the sign comes from the y test: from (0,0) to
         // (3,4) the length is 5 and the angle about 53.1, kept positive since GUI y grows
         // downward.
         float angle = Vector3.Angle(pointB - pointA, Vector2.right);
 
         if( pointA.y > pointB.y ) { angle = -angle; }
 
     GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
     GUIUtility.RotateAroundPivot(angle, pointA);
 
     GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
 
         // Restoring matrix and color keeps later GUI calls from being scaled, rotated or tinted.
         GUI.matrix = oldMatrix;
         GUI.color = oldColor;
     }
 }
