/*
 * Grows one pile of fertilizer while the FertilizerBag hovers over it. Each frame with the bag
 * within 0.18 units in x and y adds 0.035 to the scale. Once the scale passes 1, the pile
 * sparkles, plays its sound and adds one to the bag's count. When the bag's count reaches 9, the
 * pile stops its glitter and plays its own animation.
 */
using UnityEngine;

public class Fertilizer : MonoBehaviour 
{
	FertilizerBag Bag;
	FertilizerStep step;
	float scalemod;
	bool done;
	ParticleEmitter spark;
	ParticleEmitter glitter;
	tk2dSprite sprite;
	bool end;
	int total;
	AudioSource sound;
	
	// Use this for initialization
	void Start () 
	{
		Bag = GameObject.Find("fertilizer").GetComponent<FertilizerBag>();
		step = GameObject.Find("step6").GetComponent<FertilizerStep>();
		scalemod = 0f;
		sprite = GetComponent<tk2dSprite>();
		spark = transform.Find("SmallSparkle").GetComponent<ParticleEmitter>();
		glitter = transform.Find("AreaSparkle").GetComponent<ParticleEmitter>();
		glitter.enabled = false;
		sound = transform.Find("sound").GetComponent<AudioSource>();
		SetColor();
	}
	
	void SetColor()
	{
		// The sprite follows the step's randomcolor. Values outside 1 to 4 leave the sprite
		// unchanged.
		int randomcolor = step.randomcolor;
		switch (randomcolor)
		{
			case 1:
				sprite.spriteId = sprite.GetSpriteIdByName("4-Fertilizer-1");
				break;
			case 2:
				sprite.spriteId = sprite.GetSpriteIdByName("4-Fertilizer-2");
				break;
			case 3:
				sprite.spriteId = sprite.GetSpriteIdByName("4-Fertilizer-3");
				break;
			case 4:
				sprite.spriteId = sprite.GetSpriteIdByName("4-Fertilizer-4");
				break;
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		float distancex = Bag.transform.position.x - transform.position.x;
		float distancey = Bag.transform.position.y - transform.position.y;
		
		// The scale is built before scalemod grows this frame, so the applied scale trails the
		// counter by one 0.035 step.
		Vector3 scale = new Vector3(scalemod, scalemod, 1f);
		
		if (scalemod <= 1f && !done)
		{
			if (distancex < 0.18f && distancex > -0.18f && distancey < 0.18f && distancey > -0.18f)
			{
				scalemod += 0.035f;
				
				
			}
			transform.localScale = scale; 
		}
		else if (!done)
		{
			done = true;
			spark.Emit();
			glitter.Emit();
			glitter.enabled	= true;
			sound.audio.Play();
			Bag.increment();
		}

		if (!end)
		{
			total = Bag.completedcount;
		}
		
		if (total >= 9)
		{
			end = true;
			glitter.emit = false;
			animation.Play();
			total = 0;
			
		}
	}
	
}
