/*
 * Property attribute holding display switches for list fields, all on by default.
 */
using UnityEngine;

public class ListAttribute : PropertyAttribute {
	public bool showButtons = true;
	public bool showSize = true;
	public bool showListLabel = true;
	public bool showElementLabels = true;
}
