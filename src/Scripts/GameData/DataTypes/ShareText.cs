/*
 * Holds one share-text row: an id, the text to share and a suffix, set through the constructor or
 * field by field.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DataTypes {
public class ShareText
{
	public string id;
	public string shareString;
	public string shareSuffix;

	public ShareText() {}
	public ShareText(string id, string shareString, string shareSuffix)
	{
		this.id = id;
		this.shareString = shareString;
		this.shareSuffix = shareSuffix;
	}
}
}
