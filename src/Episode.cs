/*
 * Maps a gamebook XML document onto objects for XmlSerializer: a gamebook root holds episodes,
 * each with text, a number, links and events. Links add requirements and events. Events and
 * requirements share one shape: an action name plus string parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Episode
{
	[XmlElement("text")]
	public string text;

	[XmlElement("number")]
	public string number;

	/// <summary>
	/// XmlElement on a list reads repeated link elements placed directly inside the episode, with
	/// no wrapper element.
	/// </summary>
	[XmlElement("link")]
	public List<EpisodeLink> links;

	[XmlElement("event")]
	public List<GamebookEvent> episodeEvents;
}
public class EpisodeLink
{
	[XmlAttribute("id")]
	public string id;

	[XmlElement("text")]
	public string text;

	[XmlAttribute("goto")]
	public string goTo;

	[XmlElement("requirement")]
	public List<Requirement> requirements;

	[XmlElement("event")]
	public List<GamebookEvent> linkEvents;

}

[XmlRoot("gamebook")]
public class Gamebook
{
	[XmlElement("episode")]
	public List<Episode> Episodes { get; set; }
}

public class GamebookEvent : UserInteraction
{
}
public class MethodParameter
{
	/// <summary>
	/// Each parameter element becomes one string, kept in document order.
	/// </summary>
	[XmlElement("parameter")]
	public System.Collections.Generic.List<string> parameters;
}

public class Requirement : UserInteraction
{
}
public abstract class UserInteraction
{
	[XmlElement("action")]
	public string method;

	[XmlElement("parameters")]
	public MethodParameter methodParameters;
}
