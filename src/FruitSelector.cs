/*
 * Hands out fruit types in rounds built from every FruitType value except None, where each of
 * three groups (berries, tree fruits, roots) is represented by just one randomly picked member.
 * GetNext draws from the current round and rebuilds the round right after drawing its last entry.
 * If a draw falls in the same group as the previous result, it is swapped for another draw and the
 * swapped-out fruit is returned to the round. The round lives in a static field shared by every
 * instance, and each constructor replaces it.
 */
using System.Collections.Generic;

public class FruitSelector {
	/// <summary>
	/// Static, so creating a new FruitSelector rebuilds the round for all instances.
	/// </summary>
	private static RandomList<FruitType> fruitList;
	private RandomList<FruitType> berryList;
	private RandomList<FruitType> treeList;
	private RandomList<FruitType> rootList;
	private FruitType lastFruitType;
	
	public FruitSelector(){
		lastFruitType = FruitType.None;
		// init berryList <-
		List<FruitType> berries = new List<FruitType>();
		berries.Add(FruitType.BlueBerry);
		berries.Add(FruitType.RaspBerry);
		berries.Add(FruitType.StrawBerry);
		berryList = new RandomList<FruitType>(berries);
		// init berryList ->
		
		// init rootList <-
		List<FruitType> roots = new List<FruitType>();
		roots.Add(FruitType.Carrot);
		roots.Add(FruitType.Potato);
		rootList = new RandomList<FruitType>(roots);
		// init rootList ->
		
		// init treeList <-
		List<FruitType> trees = new List<FruitType>();
		trees.Add(FruitType.Banana);
		trees.Add(FruitType.Coconut);
		trees.Add(FruitType.Apple);
		trees.Add(FruitType.Orange);
		treeList = new RandomList<FruitType>(trees);
		// init treeList ->
		
		ResetFruitList();
	}
	
	public FruitType GetNext(){
		bool resetList = false;
		// Tested before the draw: with one fruit left, that fruit is still returned and a fresh
		// round is built at once.
		if(fruitList.GetRemaining().Count == 1){
			resetList = true;
		}
		FruitType fruitType = fruitList.GetAny();
		if(resetList) ResetFruitList();
		fruitType = CorrectIfSameAsLast(fruitType);
		lastFruitType = fruitType;
		return fruitType;
	}
	
	private FruitType CorrectIfSameAsLast(FruitType fruitType){
		FruitType newType = fruitType;
		
		List<FruitType> group;
		
		bool shouldCorrect = false;
		group = berryList.GetSource();
		// lastFruitType starts as None, which belongs to no group, so the first call keeps its
		// draw.
		if(group.Contains(fruitType) && group.Contains(lastFruitType)) shouldCorrect = true;
		group = treeList.GetSource();
		if(group.Contains(fruitType) && group.Contains(lastFruitType)) shouldCorrect = true;
		group = rootList.GetSource();
		if(group.Contains(fruitType) && group.Contains(lastFruitType)) shouldCorrect = true;
		if(shouldCorrect){
			newType = fruitList.GetAny();
			fruitList.AddToRemaining(fruitType);
		}
		return newType;
	}
	
	private void ResetFruitList(){
		List<FruitType> allFruits = new List<FruitType>((FruitType[])System.Enum.GetValues(typeof(FruitType)));
		allFruits.Remove(FruitType.None);
		
		// pick 1 per list and dont give him to entire list :)
		List<FruitType> group;
		
		FruitType pickedFruitType = berryList.GetAny();
		group = berryList.GetSource();
		group.ForEach( delegate(FruitType r) {
			allFruits.Remove(r);
		});
		allFruits.Add(pickedFruitType);
		
		pickedFruitType = treeList.GetAny();
		group = treeList.GetSource();
		group.ForEach( delegate(FruitType r) {
			allFruits.Remove(r);
		});
		allFruits.Add(pickedFruitType);
		
		pickedFruitType = rootList.GetAny();
		group = rootList.GetSource();
		group.ForEach( delegate(FruitType r) {
			allFruits.Remove(r);
		});
		allFruits.Add(pickedFruitType);
		
		fruitList = new RandomList<FruitType>(allFruits);
	}
	
	public void RemoveFromThisRound(FruitType fruitType){
		fruitList.RemoveFromRemaining(fruitType);
	}
}
