/*
 * Parses a leaderboard reply into a list of ScoreItem rows and a page count. LoadXmlNode receives
 * each root child the base class does not handle. A scores element is walked for Score children,
 * and each one becomes a ScoreItem.
 */
using System;
using System.Xml;
using System.Collections.Generic;

public class LeaderBoardResponse : XmlServiceResponse {
	public List<ScoreItem> scores = new List<ScoreItem>();
	public int pages = 0;
	
	public LeaderBoardResponse() : base() {}
	
	void loadScores( XmlNode node ) {
		foreach( XmlNode child in node.ChildNodes ){
			if ( child.Name.Equals( "Score" ) )
				loadScore(child);
		}
	}
	
	/// <summary>
	/// The item is added before its fields are read, so a Score with no known children still
	/// appears with default values. Unparsable numbers become -1.
	/// </summary>
	void loadScore( XmlNode node ) {
		ScoreItem score = new ScoreItem();
		scores.Add(score);
		
		foreach(XmlNode child in node.ChildNodes ) {
			if (child.Name.Equals("userid"))
				score.userid = parseInt(child.InnerText);
			else if (child.Name.Equals("username"))
				score.username = child.InnerText;
			else if (child.Name.Equals("score"))
				score.score = parseInt(child.InnerText);
			else if ( child.Name.Equals("gamemode") )
				score.gamemode = child.InnerText;
			else if ( child.Name.Equals("created") )
				score.created = child.InnerText;
		}
	}
	
	public override bool LoadXmlNode(XmlNode node) {
		if ( base.LoadXmlNode(node) ) return true;
		
		if ( node.Name.Equals("scores") )
			loadScores( node );
		else if ( node.Name.Equals("pages") )
			pages = parseInt(node.InnerText);
		else
			return false;
		return true;
	}
}
