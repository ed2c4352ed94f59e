using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A bag drawn without replacement: GetAny takes a random item out of the remaining ones. An empty
/// bag is refilled from the source first, so draws never run dry and every item comes once per
/// refill.
/// </summary>
public class RandomList<T> {
	private List<T> source;
	private List<T> remaining;

	/// <summary>
	/// The source list is kept, not copied: GetSource returns it and refills read it.
	/// </summary>
	public RandomList(List<T> source) {
		this.source = source;
		remaining = new List<T>(source);
	}

	/// <summary>
	/// Each remaining item is equally likely.
	/// </summary>
	public T GetAny() {
		if (remaining.Count == 0) {
			remaining.AddRange(source);
		}
		// Unity's Random, so a seeded run draws the same items; Range with ints excludes the
		// maximum.
		int index = Random.Range(0, remaining.Count);
		T item = remaining[index];
		remaining.RemoveAt(index);
		return item;
	}

	/// <summary>
	/// The items not drawn yet (the list itself, not a copy).
	/// </summary>
	public List<T> GetRemaining() {
		return remaining;
	}

	public List<T> GetSource() {
		return source;
	}

	/// <summary>
	/// Puts an item back into the bag, e.g. one that was drawn and then refused.
	/// </summary>
	public void AddToRemaining(T item) {
		remaining.Add(item);
	}

	/// <summary>
	/// Takes one copy of the item out of the bag without drawing it; an item not in it is ignored.
	/// </summary>
	public void RemoveFromRemaining(T item) {
		remaining.Remove(item);
	}
}
