/*
 * Holds experience, level, campaign and difficulty read from a profile reply through LoadXmlNode.
 */
using System;
using System.Xml;

public class ProfileResponse : XmlServiceResponse {
	private int exp = 0;
	private int level = 0;
	private int campaign = 0;
	private int difficulty = 0;
	public ProfileResponse () : base() {}
	
	public int Exp {
		get {return exp;}
	}
	
	public int Level {
		get {return level;}
	}
	
	public int Campaign {
		get {return campaign;}
	}
	
	public int Difficulty {
		get {return difficulty;}
	}
	
	public override bool LoadXmlNode(XmlNode node) {
		if ( base.LoadXmlNode(node)) return true;
		
		// These use the default-0 parseInt, so a missing or malformed value reads as 0 rather than
		// -1. Returning false makes the base class log the element as unhandled.
		if (node.Name.Equals("exp") )
			exp = parseInt(node.InnerText, 0);
		else if ( node.Name.Equals("level") )
			level = parseInt(node.InnerText, 0);
		else if ( node.Name.Equals("campaign") )
			campaign = parseInt(node.InnerText, 0);
		else if ( node.Name.Equals("difficulty") )
			difficulty = parseInt(node.InnerText, 0);
		else
			return false;
		
		return true;
	}
}
