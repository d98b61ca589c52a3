/*
 * Holds a create-user reply, which carries only the base code, message and hash.
 */
using UnityEngine;
using System.Xml;

public class CreateUserResponse : XmlServiceResponse {
	public CreateUserResponse () : base() {}
	
	public override bool LoadXmlNode(XmlNode node) {
		if ( base.LoadXmlNode(node) ) return true;
		return false;
	}
}
