/*
 * Makes a text mesh clickable. A click sends its input string to the UIManager. Hovering switches
 * the material colour to mouseOverCol, and the colour saved in Start is restored on exit.
 */
using UnityEngine;

/// <summary>
/// Mouse events need a collider, so one is required.
/// </summary>
[RequireComponent(typeof(BoxCollider))]

public class Button : MonoBehaviour {
	
	public string input;
	public Color mouseOverCol;
	
	private UIManager uiManager;
	private Color originalCol;
	private TextMesh text;
	
	private void Start () {
		uiManager = GameObject.FindGameObjectWithTag("GUI").GetComponent<UIManager>();
		text = GetComponent<TextMesh>();
		originalCol = renderer.material.color;
	}
	
	private void OnMouseDown () {
		uiManager.ReceiveButtonInput(input);
	}
	
	private void OnMouseEnter () {
		renderer.material.color = mouseOverCol;
	}
	
	private void OnMouseExit () {
		renderer.material.color = originalCol;
	}
}
