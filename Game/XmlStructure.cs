/*
 * Supplies the XML parsing base for data classes. Load parses the text and passes each top-level
 * document node to the subclass's loadRoot. Any exception is logged and ends loading, leaving the
 * object partly filled. The attribute helpers catch every exception and return a default, so a
 * missing or malformed attribute behaves like an absent one.
 */
using System;
using UnityEngine;
using System.Xml;

public abstract class XmlStructure {
	
	public abstract void loadRoot( XmlNode node );

	protected Vector3 parseRotation( XmlNode node )
	{
		Vector3 v = new Vector3();
		v.x = getFloatAttrib("rx", node, 0.0f );
		v.y = getFloatAttrib("ry", node, 0.0f );
		v.z = getFloatAttrib("rz", node, 0.0f );
		return v;
	}
	
	protected Vector3 parsePoint( XmlNode node )
	{
		Vector3 p = new Vector3();
		p.x = getFloatAttrib("x", node, 0.0f );
		p.y = getFloatAttrib("y", node, 0.0f );
		p.z = getFloatAttrib("z", node, 0.0f );
		return p;
	}
	
	protected Vector3 parseVelocity( XmlNode node )
	{
		Vector3 p = new Vector3();
		p.x = getFloatAttrib("vx", node, 0.0f );
		p.y = getFloatAttrib("vy", node, 0.0f );
		p.z = getFloatAttrib("vz", node, 0.0f );
		return p;
	}
	
	public static string getStringAttrib( string name, XmlNode node )
	{
		string value = string.Empty;
		
		try
		{
			// A missing attribute makes the indexer return null, so reading Value throws and an
			// empty string is returned.
			value = node.Attributes[ name ].Value;
		}
		catch{}
		
		return value;
	}
	
	public int getIntAttrib( string name, XmlNode node )
	{
		// The -1 default doubles as the "not set" id used throughout level parsing.
		return getIntAttrib(name, node, -1);
	}
	
	public int getIntAttrib( string name, XmlNode node, int defaultValue)
	{
		int value;
		try
		{
			// Parsed with the current culture, unlike the float helper.
			value = int.Parse( node.Attributes[ name ].Value );
		}
		catch
		{
			value = defaultValue;
		}
		return value;
	}
	
	public float getFloatAttrib( string name, XmlNode node, float default_value )
	{
		float value;
		try
		{
			// The invariant culture makes "1.5" parse the same on devices whose locale uses a
			// comma decimal separator.
			value = float.Parse( node.Attributes[ name ].Value, System.Globalization.CultureInfo.InvariantCulture );
		}
		catch
		{
			value = default_value;
		}
		
		return value;
	}
	
	
	public bool getBoolAttrib(string name, XmlNode node, bool default_value)
	{
		bool value;
		
		try
		{
			// bool.Parse accepts "true" or "false" in any letter case; "1" or "yes" fall back to
			// the default.
			value = bool.Parse( node.Attributes[ name ].Value );
		}
		catch
		{
			value = default_value;
		}
		
		return value;
	}
	
	public int getIntValue(XmlNode node, int defaultValue)
	{
		int value;
		try
		{
			value = int.Parse( node.InnerText );
		}
		catch
		{
			value = defaultValue;
		}
		return value;
	}
	
	public void Load( string text )
	{
		try {
			XmlDocument d = new XmlDocument();
			d.LoadXml( text );
		
			// Top-level nodes include an XML declaration if present, so loadRoot may also receive
			// that node.
			foreach(XmlNode node in d.ChildNodes )
			{
				loadRoot(node);
			}
		} catch(Exception e) {
			Debug.LogError( "Xml Loading Error: " + e.Message );	
		}
	}
}
