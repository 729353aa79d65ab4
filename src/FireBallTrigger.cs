/*
 * A trap that fires when an object tagged Char enters it. It drops a random rock from high above
 * the character's current level and hands it to DropObstacleManager. It then destroys itself and
 * asks StageManager to change the safe block seven levels ahead.
 */
using UnityEngine;

public class FireBallTrigger : MonoBehaviour 
{
	void Start () 
	{
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag.CompareTo("Char") == 0)
		{
			// Range(2, 4) is 2 or 3, selecting prefab Rock2 or Rock3.
			int rockType = UnityEngine.Random.Range(2, 4);

			GameObject obj = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/Rock" + rockType)) as GameObject;
			obj.transform.parent = Game.getInstance().getRootObject().transform;
			int dice = UnityEngine.Random.Range(0, 100);
			float val = 1;
			// Dice 0..50 offsets the rock 300 units right of centre; 51..99 offsets it left.
			if(dice > 50)
			{
				val = -1;
			}
			obj.transform.localScale = new Vector3(1, 1, 1);
			GameObject level = StageManager.getInstance().getLevelBlock(Chararacter.getInstance().getMyLevel(), -1);
			obj.transform.localPosition = new Vector3(Util.myReferenceWidth / 2f + val * 300, level.transform.localPosition.y + 3840f, -6);
			DropObstacleManager.getInstance().AddDropObstacle(obj);

			// The rock falls from 3840 above to 960 below the level over ITEM_DROP_TIME, the same
			// span as the rock's lifetime timer.
			LeanTween.moveLocalY(obj, level.transform.localPosition.y - 960f, ConstentRes.ITEM_DROP_TIME);

			GameObject.DestroyObject(gameObject);

			int level2 = Chararacter.getInstance().getMyLevel();

			StageManager.getInstance().ChangeSafeBlock(level2+7);
		}
	}
}
