using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Route of the keeper over a graph of WbARNode nodes: shortest path between nodes, walked with rounded corners.
public class WbAssistentRoute : MonoBehaviour
{
	private static WbAssistentRoute instance;

	// all nodes of the route graph
	public WbARNode[] nodes;
	// edges of the graph, each "nodeA nodeB"
	public string[] links;
	// node where the keeper enters and leaves the island
	public string entryNodeName = "node_bus";
	// corners are cut within this distance of a node
	public float curveRadius = 30.0f;

	private bool linked;
	private WbARNode currentNode;
	private List<WbARNode> route = new List<WbARNode>();
	private Vector3 position;
	private Vector3 direction = Vector3.forward;

	public static WbAssistentRoute getInstance()
	{
		return instance;
	}

	public void Awake()
	{
		instance = this;
	}

	public WbARNode getNodeByName(string nodeName)
	{
		foreach (WbARNode node in nodes)
		{
			if (node.name == nodeName)
				return node;
		}
		return null;
	}

	public Vector3 getEntryPosition()
	{
		return getNodeByName(entryNodeName).transform.position;
	}

	// teleport == true: stand on the node at once; otherwise walk there
	public void moveToNode(WbARNode node, bool teleport)
	{
		if (!teleport)
		{
			makeRoute(node);
			return;
		}
		currentNode = node;
		position = node.transform.position;
		route.Clear();
	}

	public void moveToNode(string nodeName, bool teleport)
	{
		moveToNode(getNodeByName(nodeName), teleport);
	}

	// shortest path (by distance) from the current node to target; walking goes on from the current position
	public void makeRoute(WbARNode target)
	{
		linkNodes();
		route.Clear();

		Dictionary<WbARNode, float> distance = new Dictionary<WbARNode, float>();
		Dictionary<WbARNode, WbARNode> previous = new Dictionary<WbARNode, WbARNode>();
		List<WbARNode> open = new List<WbARNode>();
		distance[currentNode] = 0;
		open.Add(currentNode);

		while (open.Count > 0)
		{
			WbARNode nearest = open[0];
			foreach (WbARNode node in open)
			{
				if (distance[node] < distance[nearest])
					nearest = node;
			}
			open.Remove(nearest);
			if (nearest == target)
				break;

			foreach (WbARNode neighbour in nearest.neighbours)
			{
				float d = distance[nearest] + Vector3.Distance(nearest.transform.position, neighbour.transform.position);
				if (!distance.ContainsKey(neighbour) || d < distance[neighbour])
				{
					if (!distance.ContainsKey(neighbour))
						open.Add(neighbour);
					distance[neighbour] = d;
					previous[neighbour] = nearest;
				}
			}
		}

		if (!distance.ContainsKey(target))
		{
			WbMessageConsole.printMessage("WbAssistentRoute: Kein Weg von " + currentNode.name + " nach " + target.name, WbMessageType.Error);
			return;
		}

		for (WbARNode node = target; node != currentNode; node = previous[node])
			route.Insert(0, node);

		// between two nodes: first walk back to the node left last if the route does not go on from there
		if (route.Count == 0 && position != currentNode.transform.position)
			route.Add(currentNode);
	}

	// walks speed units per second along the route; true when the target node is reached
	public bool advanceCurved(float speed)
	{
		float step = speed * Time.deltaTime;

		while (route.Count > 0)
		{
			Vector3 toNext = route[0].transform.position - position;
			float distanceToNext = toNext.magnitude;
			if (distanceToNext > 0)
				direction = toNext / distanceToNext;

			if (distanceToNext <= step)
			{
				// node reached, the rest of the step goes on towards the following node
				position = route[0].transform.position;
				step -= distanceToNext;
				currentNode = route[0];
				route.RemoveAt(0);
			}
			else if (route.Count > 1 && distanceToNext <= curveRadius)
			{
				// round the corner: head for the following node from here
				currentNode = route[0];
				route.RemoveAt(0);
			}
			else
			{
				position += direction * step;
				return false;
			}
		}

		return true;
	}

	public Vector3 getPosition()
	{
		return position;
	}

	public Vector3 getDirection()
	{
		return direction;
	}

	public WbARNode getCurrentNode()
	{
		return currentNode;
	}

	// fills the neighbours of the nodes from the links once
	private void linkNodes()
	{
		if (linked)
			return;

		foreach (WbARNode node in nodes)
		{
			if (node.neighbours == null)
				node.neighbours = new ArrayList();
		}
		foreach (string link in links)
		{
			string[] names = link.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			WbARNode a = getNodeByName(names[0]);
			WbARNode b = getNodeByName(names[1]);
			if (!a.neighbours.Contains(b))
				a.neighbours.Add(b);
			if (!b.neighbours.Contains(a))
				b.neighbours.Add(a);
		}
		linked = true;
	}
}
