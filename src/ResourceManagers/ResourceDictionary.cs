/*
 * Indexes ScriptableObjects by their asset name, with a reverse map from object to name. When a
 * name repeats, Add logs an error and keeps the first object. Get returns null for an unknown id.
 */
namespace ResourceManagers
{
	using System.Collections.Generic;
	using UnityEngine;
	public class ResourceDictionary<ResourceType> where ResourceType : ScriptableObject
	{
		Dictionary<string, ResourceType> Objects = new Dictionary<string, ResourceType>();
		Dictionary<ResourceType, string> ObjectsToID = new Dictionary<ResourceType, string>();
		
		public ResourceDictionary()
		{
		}
		public void Add(ResourceType obj)
		{
			if (!Objects.ContainsKey(obj.name))
			{
				Objects.Add(obj.name, obj);
				ObjectsToID.Add(obj, obj.name);
			}
			else
				Debug.LogError("Duplicate key: " + obj.name + ", type: " + obj.GetType());
		}
		public ResourceType Get(string id)
		{
			ResourceType r = null;
			Objects.TryGetValue(id, out r);
			return r;
		}
	}
}
