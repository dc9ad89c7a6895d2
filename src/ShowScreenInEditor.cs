/*
 * Holds a screen colour and size, along with cached corner points and a camera reference.
 */
using UnityEngine;

public class ShowScreenInEditor : MonoBehaviour
{
	public Color _screenColor = Color.black;

	public Vector2 _ScreenSize = new Vector2(1024f, 768f);

	private Vector3 _minPointScreen;

	private Vector3 _maxPointScreen;

	private Camera _uiCamera;
}
