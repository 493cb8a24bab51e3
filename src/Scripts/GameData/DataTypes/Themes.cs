/*
 * Builds a DTheme from an id and its colors.
 */
using UnityEngine;

namespace DataTypes {
public class Themes: DTheme
{
	public Themes() {}
	public Themes(string id, Color[] allColors)
	{
		this.id = id;
		this.allColors = allColors;
	}
}
}
