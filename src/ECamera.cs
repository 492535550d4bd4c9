/*
 * Holds a Unity camera together with a flag marking GUI cameras.
 */
using UnityEngine;

[System.Serializable]
public class ECamera {
	public Camera camera;
	public bool guiCamera;

	public ECamera (Camera cam, bool gui) {
		camera = cam;
		guiCamera = gui;
	}
}
