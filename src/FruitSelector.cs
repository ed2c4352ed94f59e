using System.Collections.Generic;

public class FruitSelector {
	/// <summary>
	/// Static, so every FruitSelector shares one round of fruit and a new one replaces it.
	/// </summary>
	private static RandomList<FruitType> fruitList;
	private RandomList<FruitType> berryList;
	private RandomList<FruitType> treeList;
	private RandomList<FruitType> rootList;
	private FruitType lastFruitType;
	
	public FruitSelector(){
		lastFruitType = FruitType.None;
		// init berryList <-
		List<FruitType> l = new List<FruitType>();
		l.Add(FruitType.BlueBerry);
		l.Add(FruitType.RaspBerry);
		l.Add(FruitType.StrawBerry);
		berryList = new RandomList<FruitType>(l);
		// init berryList ->
		
		// init rootList <-
		List<FruitType> l3 = new List<FruitType>();
		l3.Add(FruitType.Carrot);
		l3.Add(FruitType.Potato);
		rootList = new RandomList<FruitType>(l3);
		// init rootList ->
		
		// init treeList <-
		List<FruitType> l2 = new List<FruitType>();
		l2.Add(FruitType.Banana);
		l2.Add(FruitType.Coconut);
		l2.Add(FruitType.Apple);
		l2.Add(FruitType.Orange);
		treeList = new RandomList<FruitType>(l2);
		// init treeList ->
		
		ResetFruitList();
	}
	
	public FruitType GetNext(){
		bool resetList = false;
		// Once the last fruit is drawn a new round is built, so picks never run dry.
		if(fruitList.GetRemaining().Count == 1){
			resetList = true;
		}
		FruitType fruitType = fruitList.GetAny();
		if(resetList) ResetFruitList();
		// Runs after a possible reset, so the new pick comes from the fresh round.
		fruitType = CorrectIfSameAsLast(fruitType);
		lastFruitType = fruitType;
		return fruitType;
	}
	
	private FruitType CorrectIfSameAsLast(FruitType fruitType){
		FruitType newType = fruitType;
		
		List<FruitType> l;
		
		bool shouldCorrect = false;
		l = berryList.GetSource();
		// Two fruits from the same group in a row count as a repeat, e.g. Carrot then Potato.
		if(l.Contains(fruitType) && l.Contains(lastFruitType)) shouldCorrect = true;
		l = treeList.GetSource();
		if(l.Contains(fruitType) && l.Contains(lastFruitType)) shouldCorrect = true;
		l = rootList.GetSource();
		if(l.Contains(fruitType) && l.Contains(lastFruitType)) shouldCorrect = true;
		if(shouldCorrect){
			// The fruit drawn first goes back into the round; the replacement is not checked
			// again.
			newType = fruitList.GetAny();
			fruitList.AddToRemaining(fruitType);
		}
		return newType;
	}
	
	private void ResetFruitList(){
		// A round holds every non-None fruit except that each group (berries, trees, roots) gives
		// only one random member.
		List<FruitType> allFruits = new List<FruitType>((FruitType[])System.Enum.GetValues(typeof(FruitType)));
		allFruits.Remove(FruitType.None);
		
		// pick 1 per list and dont give him to entire list :)
		List<FruitType> l;
		
		FruitType pickedFruitType = berryList.GetAny();
		l = berryList.GetSource();
		l.ForEach( delegate(FruitType r) {
			allFruits.Remove(r);
		});
		allFruits.Add(pickedFruitType);
		
		pickedFruitType = treeList.GetAny();
		l = treeList.GetSource();
		l.ForEach( delegate(FruitType r) {
			allFruits.Remove(r);
		});
		allFruits.Add(pickedFruitType);
		
		pickedFruitType = rootList.GetAny();
		l = rootList.GetSource();
		l.ForEach( delegate(FruitType r) {
			allFruits.Remove(r);
		});
		allFruits.Add(pickedFruitType);
		
		fruitList = new RandomList<FruitType>(allFruits);
	}
	
	public void RemoveFromThisRound(FruitType fruitType){
		fruitList.RemoveFromRemaining(fruitType);
	}
}
