/*
 * Builds one level from XML via XmlStructure.Load, which hands each root node to loadRoot and on
 * to loadLevel. Triggers carrying an id go into idTriggers for lookup; the rest go into
 * positionsTriggers, which update fires in list order as the player's z advances. AI descriptors
 * are stored by id in paths and bound to enemies while parsing, so an ai block must come before
 * the enemies that use it. Enemy models are cached in resources, which the constructor seeds with
 * GameManager's enemy prefabs under the keys "0", "1", and so on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class Level : XmlStructure {
		
	public string Name;
		
	/// <summary>
	/// Counts every enemy node parsed, in both id and position triggers.
	/// </summary>
	private int totalEnemy = 0;
	
	public readonly int LevelIndex;
	
	public Vector3 PlayerStart = Vector3.zero;
	
	/// <summary>
	/// Never sorted, so the XML must list position triggers in ascending position or later ones
	/// wait behind an unreached earlier one.
	/// </summary>
	public List<LevelTrigger> positionsTriggers = new List<LevelTrigger>();
	public Dictionary<int, LevelTrigger> idTriggers = new Dictionary<int, LevelTrigger>();
	
	public Dictionary<int, AIDescriptor> paths = new Dictionary<int, AIDescriptor>();
	
	/// <summary>
	/// Index of the next position trigger to fire; everything before it has already executed.
	/// </summary>
	private int currentLevelTriggerIndex = 0;
	
	private LevelTrigger currentLevelTrigger = null;
	
	private Dictionary<string, UnityEngine.Object> resources = new Dictionary<string, UnityEngine.Object>();
	
	public Level(int index)
	{
		LevelIndex = index;
		
		// Seeding with index keys lets an enemy's "t" attribute of "2" pick the third prefab
		// without Resources.Load.
		int i = 0;
		foreach(GameObject obj in GameManager.Instance.enemies)
		{
			resources.Add( i.ToString(), obj );
			++i;
		}
	}
	
	public void reset()
	{
		// Rewinding the index lets all position triggers fire again on the next update calls.
		currentLevelTriggerIndex = 0;
	}
	
	public void update( Player player )
	{
		// A while loop rather than if, so a player who passes several thresholds in one frame
		// fires them all; with positions 100, 200 and 300 and z = 250, the first two fire and the
		// loop stops at 300.
		while( currentLevelTriggerIndex < positionsTriggers.Count && player.position.z >= positionsTriggers[currentLevelTriggerIndex].position)
		{
			currentLevelTrigger = positionsTriggers[currentLevelTriggerIndex];
			currentLevelTrigger.execute();
			
			++currentLevelTriggerIndex;
		}
	}
	
	public int TotalEnemies
	{
		get { return totalEnemy; }
	}
	
	public AIDescriptor getDescriptorFromId( int id )
	{
		// Returns null for an unknown id so callers can test for it.
		if(paths.ContainsKey(id))
		{
			return paths[id];
		}
		return null;
	}
	
	public LevelTrigger getTriggerFromId( int id )
	{
		if(!idTriggers.ContainsKey(id)) return null;
		return idTriggers[ id ];
	}
		
	private UnityEngine.Object loadResource( string name )
	{
		// A cached name skips Resources.Load; a failed load is not cached, so it is retried on the
		// next request.
		if(resources.ContainsKey(name))
		{
			return resources[name];
		}
		
		UnityEngine.Object resource = Resources.Load( name );
		if(resource != null)
			resources.Add(name, resource);
		
		return resource;
	}
	
	public override void loadRoot ( XmlNode node )
	{
		loadLevel(node);
	}

	
	private void loadLevel( XmlNode parent )
	{
		foreach(XmlNode node in parent.ChildNodes)
		{
			if(node.Name.Equals("name"))
				Name = node.InnerText;
			else if(node.Name.Equals("trigger"))
			{
				loadTrigger( node );
			}
			else if(node.Name.Equals("ai"))
			{
				loadAI( node );
			}
		}
	}

	private void loadAI( XmlNode parent )
	{
		// A missing id becomes -1, and a second ai node with the same id makes paths.Add throw,
		// which ends the whole load in Load's catch.
		int id = getIntAttrib("id", parent, -1);
		List<AICommand> commands = new List<AICommand>();
		
		foreach(XmlNode node in parent.ChildNodes)
		{
			if(node.Name.Equals("command"))
			{
				AIMoveCommand c = new AIMoveCommand();
				
				c.mode = parseCommandType( node );
				c.fireMode = parseFireMode( node );
				c.velocity = parseVelocity( node );
				c.position = parsePoint( node );
				c.rotation = parseRotation( node );
				c.time = getFloatAttrib("time", node, 0.0f);
				c.speed = getFloatAttrib("speed", node, 0.0f);
				c.fireRate = getFloatAttrib("fire_rate", node, 0.0f);
				c.fire = getBoolAttrib("fire", node, false);
				c.overrideRotation = getBoolAttrib("override_rotation", node, false);
			
				// Commands keep their XML order in the descriptor's array.
				commands.Add( c );
			}
			else if(node.Name.Equals("property"))
			{
				AIPropertyCommand c = new AIPropertyCommand();
				c.mode = parseCommandType( node );
				c.fireDelay = getFloatAttrib("fire_delay", node, 0.0f);
				c.fireDuration = getFloatAttrib("fire_duration", node, 1.0f);
				c.fireMode = parseFireMode( node );
				c.fireRate = getFloatAttrib("fire_rate", node, 0.0f);
				
				commands.Add( c );
			}
			else if(node.Name.Equals("reset"))
			{
				AIResetCommand resetCommand = new AIResetCommand();
				// Missing index defaults to -1 through the two-argument getIntAttrib.
				resetCommand.index = getIntAttrib("index", node);
				commands.Add( resetCommand );
			}
            else if(node.Name.Equals("turret"))
            {
				int index = getIntAttrib("index", node);
				bool enabled = getBoolAttrib("enabled", node, false);
				int weaponId = getIntAttrib("weaponid", node, 0);
				commands.Add( new AITurretCommand(index, enabled, weaponId));
            }
            else if(node.Name.Equals("healthbar"))
            {
                bool show = getBoolAttrib("show", node, false);
                int x = getIntAttrib("x", node, 0);
                int y = getIntAttrib("y", node, 0);
                commands.Add( new AIHealthbarCommand(show,x,y) );
            }
            else if(node.Name.Equals("invincible"))
            {
                bool enabled = getBoolAttrib("enabled", node, false);
                commands.Add( new SetInvincible(enabled) );
            }
		}
		
		paths.Add(id, new AIDescriptor(id, commands.ToArray(), this));
	}

	private FIRE_MODE parseFireMode( XmlNode node )
	{
		string mode = getStringAttrib("fire_mode", node);
		
		// A missing fire_mode yields an empty string from getStringAttrib, which matches nothing
		// and gives NONE.
		if(mode.Equals("forward"))
			return FIRE_MODE.FORWARD;
		if(mode.Equals("toward_player"))
			return FIRE_MODE.TOWARD_PLAYER;
		if(mode.Equals("circular"))
			return FIRE_MODE.CIRCULAR;
		
		return FIRE_MODE.NONE;
	}
	
	private AI_MOVE_MODE parseCommandType( XmlNode node )
	{
		try
		{
			// A missing mode attribute makes this indexer return null, so the Value read throws
			// and the catch below returns NONE.
			string t = node.Attributes["mode"].Value;
			
			if(t.Equals("move_for_seconds"))
				return AI_MOVE_MODE.MOVE_FOR_SECONDS;
			if(t.Equals("move_to_point"))
				return AI_MOVE_MODE.MOVE_TO_POINT;
			
			return AI_MOVE_MODE.NONE;
		}
		catch
		{
			
		}
		return AI_MOVE_MODE.NONE;
	}
	
	private void loadTrigger( XmlNode parent )
	{
		LevelTrigger trigger = new LevelTrigger();
		trigger.id = getIntAttrib("id", parent, -1);
		trigger.position = getFloatAttrib("position", parent, 0);
		
		// A root applies only to enemy nodes that follow it inside this trigger; enemies before it
		// use the zero vector.
		Vector3 root = Vector3.zero;
		
		foreach(XmlNode node in parent.ChildNodes)
		{
			if(node.Name.Equals("root"))
			{
				root = parsePoint ( node );
			}
			else if(node.Name.Equals("enemy"))
			{
				trigger.Add( loadEnemy(root, node) );
			}
			else if(node.Name.Equals("dialog"))
			{
				trigger.Add( loadDialog(node) );
			}
			else if(node.Name.Equals("endlevel"))
			{
				trigger.Add( new EndLevelTrigger() );
			}
			else if(node.Name.Equals("camera"))
			{
				trigger.Add( loadCamera( node ) );
			}
			else if(node.Name.Equals("clearenemy"))
			{
				trigger.Add( loadClearEnemy( node ) );
			}
			else if(node.Name.Equals("spawn"))
			{
				// Sets the level-wide start point; if several triggers contain spawn, the last one
				// parsed wins.
				PlayerStart = parsePoint( node );
			}
			else if(node.Name.Equals("music"))
			{
				trigger.Add( new MusicTrigger( XmlStructure.getStringAttrib("id", node ) ) );
			}
			else if(node.Name.Equals("sound"))
			{
				trigger.Add( new SoundTrigger( XmlStructure.getStringAttrib("id", node) ) );
			}
			else if(node.Name.Equals("execute"))
			{
			    trigger.Add( new ExecuteTrigger( getIntAttrib("id",node), getFloatAttrib("delay", node, -1)) );
			}
			else if(node.Name.Equals("ondestroy"))
			{
			    // These run when the count of enemies spawned under this trigger drops back to
			    // zero, as handled in LevelTrigger.onDestroy.
			    loadOnEventTriggers(trigger.onDestroyTriggers, node);
			}
		}
		
		// An id of 0 or more means the trigger fires only on request through getTriggerFromId;
		// without an id it fires by position.
		if(trigger.id > -1)
		{
			idTriggers.Add( trigger.id, trigger);
		}
		else
		{
			positionsTriggers.Add( trigger );
		}
		
		
	}
	
	private Trigger loadClearEnemy( XmlNode node )
	{
		return new ClearEnemyTrigger();
	}
	
	private Trigger loadCamera( XmlNode node )
	{
		// Speed has no default, so a missing or malformed value throws out to Load's catch; height
		// and wanted_height default to 150.
		float s = float.Parse( node.Attributes["speed"].Value, System.Globalization.CultureInfo.InvariantCulture );
		float h = getFloatAttrib("height", node, 150);
		float wh = getFloatAttrib("wanted_height", node, 150);
		return new CameraTrigger(s, h, wh);
	}
	
	private Trigger loadEnemy( Vector3 root, XmlNode node )
	{	
		++totalEnemy;
		
		EnemyTrigger trigger = new EnemyTrigger();
		
		trigger.root = root;
		
		// Numeric keys hit the seeded prefabs; any other name goes through Resources.Load and may
		// come back null.
		trigger.model = loadResource( XmlStructure.getStringAttrib("t", node) );
		
		// The offset is relative to the current root; with root (0,0,500) and x=10, the start is
		// (10,0,500).
		trigger.startPosition = parsePoint( node ) + root;
		trigger.startRotation = parseRotation( node );
		
		// A missing w gives -1.
		trigger.weapon_id = getIntAttrib("w", node);
		trigger.health = getFloatAttrib("hp", node, 1.0f);
		trigger.invincible = getBoolAttrib("invincible", node, false);
		
		// A missing ai attribute gives -1, which binds to an ai block that itself had no id,
		// because that block was also stored under -1.
		int dId = getIntAttrib("ai", node);
		if(paths.ContainsKey(dId))
			trigger.descriptor = paths[dId];
		
		foreach(XmlNode n in node.ChildNodes)
		{
			if(n.Name.Equals("ondestroy"))
			{
				loadOnEventTriggers(trigger.onDestroyTriggers, n);
			}
			else if(n.Name.Equals("onhealth"))
			{
				// Each onhealth node gets its own child list, holding the same kinds of triggers
				// ondestroy accepts.
				HealthTrigger healthTrigger = new HealthTrigger( getFloatAttrib("hp", n, 0) );
				trigger.onHealthTriggers.Add( healthTrigger );
				
				loadOnEventTriggers(healthTrigger.Children, n);
			}
		}
		
		return trigger;
	}
	
	private void loadOnEventTriggers( List<Trigger> triggerList, XmlNode parent )
	{
		// Accepts instantiate and setai, which loadTrigger does not, but not enemy, spawn or
		// nested ondestroy.
		foreach( XmlNode n in parent.ChildNodes )
		{
			if(n.Name.Equals("endlevel"))
				triggerList.Add( new EndLevelTrigger() );
			else if(n.Name.Equals("dialog"))
			{
				triggerList.Add( loadDialog(n) );
			}
			else if(n.Name.Equals("camera"))
			{
				triggerList.Add( loadCamera(n) );
			}
			else if(n.Name.Equals("clearenemy"))
			{
				triggerList.Add( loadClearEnemy(n) );
			}
			else if(n.Name.Equals("music"))
			{
				triggerList.Add( new MusicTrigger( XmlStructure.getStringAttrib("id", n ) ) );
			}
			else if(n.Name.Equals("sound"))
			{
				triggerList.Add( new SoundTrigger( XmlStructure.getStringAttrib("id", n) ) );
			}
			else if(n.Name.Equals("execute"))
			{
			    triggerList.Add( new ExecuteTrigger( getIntAttrib("id",n), getFloatAttrib("delay", n, -1)) );
			}
			else if(n.Name.Equals("instantiate"))
			{
                triggerList.Add ( new InstantiateResourceTrigger(XmlStructure.getStringAttrib("name", n), parsePoint(n), parseRotation(n) ));
			}
			else if(n.Name.Equals("setai"))
			{
                // Passes this level so the descriptor id can be resolved against paths when the
                // trigger runs.
                triggerList.Add ( new SetAICommand(getIntAttrib("id", n, -1), this));
			}
		}
	}
	
	private Trigger loadDialog( XmlNode node )
	{
		// Unlike the get helpers, these parses have no fallback, so a missing or non-integer
		// width, height or duration aborts the load.
		int width = int.Parse ( node.Attributes["width"].Value );
		int height = int.Parse ( node.Attributes["height"].Value );
		int duration = int.Parse ( node.Attributes["duration"].Value );
		string message = node.InnerText;
		return new DialogTrigger(width, height, duration, message);
	}
}
