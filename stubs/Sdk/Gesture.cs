// Stand-in for EasyTouch's Gesture: the touch data that EasyTouch's events carry.
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public int touchCount;
    public float deltaTime;
    public Vector2 startPosition;
    public Vector2 position;
    public Vector2 deltaPosition;
    public Vector2 deltaPositionPerFrame;
    public float swipeLength;
    public Vector2 swipeVectorPerFrame;
    public float deltaPinch;
}
