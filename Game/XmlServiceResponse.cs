/*
 * Base class for parsed service replies. Load parses an XML string, reads the code, message and
 * hash from the root element's children, and passes every other child to the virtual LoadXmlNode
 * for subclasses. IsValid checks a reply by hashing the code with the private key.
 */
using System;
using System.Xml;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;
using DrabeTec;

public class XmlServiceResponse {
	public const string RESPONSE_CODE_ELEMENT = "ResponseCode";
	public const string RESPONSE_MESSAGE_ELEMENT = "ResponseMessage";
	public const string RESPONSE_HASH_ELEMENT = "ResponseHash";
	
	/// <summary>
	/// Stays -1 when the code element is missing or not a number.
	/// </summary>
	public int ResponseCode = -1;
	public string ResponseMessage = "";
	public string ResponseHash = "";
	
	public XmlServiceResponse () {}
	
	public bool IsValid {
		get {
			// Example: code 0 hashes the string "0" plus the key. The received hash is uppercased,
			// so either case matches.
			string chk = hashString(ResponseCode.ToString() + HttpServiceManager.Instance.PrivateKey);
			
			return chk.Equals(ResponseHash.ToUpper());
		}
	}
	
	public static string hashString(string str) {
		MD5 md5 = MD5.Create();
		
		byte[] buffer = md5.ComputeHash( Encoding.UTF8.GetBytes(str) );
		StringBuilder sb = new StringBuilder(buffer.Length *2);
		foreach ( byte b in buffer ) {
			sb.AppendFormat("{0:x2}", b);
		}
		return sb.ToString().ToUpper();
	}
	
	public virtual bool LoadXmlNode(XmlNode node) { return false; }
	
	void loadRootNode( XmlNode child ) {
		foreach( XmlNode node in child.ChildNodes ) {
			Debug.Log("node: '" + node.Name + "'");
			if ( node.Name.Equals(RESPONSE_CODE_ELEMENT) )
				ResponseCode = parseInt( node.InnerText );
			else if ( node.Name.Equals(RESPONSE_MESSAGE_ELEMENT) )
				ResponseMessage = node.InnerText;
			else if ( node.Name.Equals(RESPONSE_HASH_ELEMENT) )
				ResponseHash = node.InnerText;
			else if ( !LoadXmlNode( node ) )
				Debug.LogWarning("Unhandled XmlNode: " + node.Name);
		}
	}
	
	public bool Load( string xmlString ) {
		try {
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched.
			doc.XmlResolver = null;
			doc.LoadXml(xmlString);
			foreach( XmlNode child in doc.ChildNodes ) {
				Debug.Log("node: " + child.Name);
				loadRootNode( child );
			}
			// A true result means only that the text parsed, not that any expected element was
			// found.
			return true;
		}catch (Exception e ) {
			Debug.LogWarning("Failed to parse xml: " + e.Message);
		}
		return false;
	}
	
	protected int parseInt( string i, int def ) {
		int ret;
		try {
			ret = int.Parse(i);
		}catch (Exception) {
			ret = def;
		}
		return ret;
	}
	
	/// <summary>
	/// Returns -1 for null, non-numeric or out-of-range text.
	/// </summary>
	protected int parseInt( string i ) {
		int ret;
		try {
			ret = int.Parse(i);
		}catch (Exception) {
			ret = -1;
		}
		return ret;
	}
}
