/*
 * Shows a berry whose unripe overlay fades out when a collider enters its trigger. Awake caches
 * the sprite and sets the type to None, which blocks ripening until SetType runs. For a berry not
 * marked ripe, SetType adds a child "unripeberry" sprite from the same collection with the
 * matching "Unripe" sprite. On ripening, the overlay's alpha is tweened through SetColor, the flag
 * is set, the container is told and the ripingberry animation plays.
 */
using UnityEngine;

public class RipeBerry : MonoBehaviour
{
	public bool isRipe;
	tk2dSprite sprite;
	tk2dSprite unripeSprite;
	SeedContainer container;
	FruitType fruitType;
	
	void Awake()
	{
		sprite = GetComponent<tk2dSprite>();
		fruitType = FruitType.None;
	}
	
	void Start()
	{
	}
	
	public void SetContainer(SeedContainer _container)
	{
		container = _container;
	}

	public void SetType(FruitType type)
	{
		string spritename = "Berry"+type.ToString();
		sprite.spriteId = sprite.GetSpriteIdByName(spritename);
		
		fruitType = type;

		// Each call on an unripe berry adds another overlay child, and unripeSprite points to the
		// newest one.
		if (!isRipe) {
			GameObject overlay = new GameObject();
	        overlay.transform.parent = transform;
	        overlay.name = "unripeberry";
	        overlay.transform.localPosition = new Vector3(0, 0, -0.01f);
	        overlay.transform.localScale = Vector3.one;
	        overlay.transform.localRotation = new Quaternion();

	        unripeSprite = overlay.AddComponent<tk2dSprite>();
			
			int id = sprite.collection.GetSpriteIdByName(spritename+"Unripe");
			
			// Any exception from these two assignments is swallowed, and ForceBuild still runs on
			// whatever state the overlay has.
			try {
				unripeSprite.collection = sprite.collection;
	        } catch (System.Exception) {
	
	        }
			
			try {
				unripeSprite.spriteId = id;
	        } catch (System.Exception) {
			}
			
			unripeSprite.ForceBuild();
		}
	}

	void Update()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		MakeBerryRipe();
	}
	
	void MakeBerryRipe()
	{
		if (isRipe) return;
		// A berry already ripe, or one with no type set yet, does not react to the trigger.
		if (fruitType == FruitType.None) return;
		
		// ValueTo calls SetColor on this object on each update with the interpolated color; only
		// alpha changes, from 1 to 0 over 0.6 s.
		iTween.ValueTo(gameObject, iTween.Hash(
				"from", new Color(1,1,1,1),
				"to", new Color(1,1,1,0),
				"time", 0.6f,
				"onupdate", "SetColor")
			);
		
		isRipe = true;
		
		// container is null unless SetContainer was called, and then no one is told.
		if (container) container.BerryRipened();
		
		animation.Play("ripingberry");
		AnimationHelper.SetPlaySpeed(animation, 1);
	}
	
	public bool IsRipe()
	{
		return isRipe;
	}
	
	void BerryBecameRipe()
	{
	}
	
	void SetColor(Color color)
	{
		if (unripeSprite != null) unripeSprite.color = color;
	}
}
