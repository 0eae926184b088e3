using System.Linq;
using UnityEngine;
using Xunit;

// Scenarios and the tutorial from the player's start: missions, submissions, triggers, every condition and action.
public class ScenarioTests
{
}
