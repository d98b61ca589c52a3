/*
 * Reads the session token and user id from a login reply, after the base class has taken the code,
 * message and hash.
 */
using System;
using System.Xml;

public class LoginResponse : XmlServiceResponse {
	public const string SESSION_ELEMENT = "Session";
	public const string USERID_ELEMENT = "UserId";
	
	private string session;
	private int userid;
	
	public LoginResponse() : base() {}
	
	public string Session {
		get {return session;}
	}
	
	public int UserId {
		get {return userid;}
	}
	
	public override bool LoadXmlNode(XmlNode node) {
		if (base.LoadXmlNode(node)) return true;
		// UserId stays 0 if the element is absent and becomes -1 if its text is not a number.
		if ( node.Name.Equals(SESSION_ELEMENT) )
			session = node.InnerText;
		else if ( node.Name.Equals(USERID_ELEMENT) )
			userid = parseInt(node.InnerText);
		else
			return false;
		return true;
	}
}
