/*
 * Order puzzle: on each restore, one of the answers is picked as the required click order and all
 * items are hidden. Each click is compared with the next expected index. A wrong click briefly
 * shows the item, then Wrong plays a sound and hides everything again after delayWrong.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameD9A : BaseMiniGame
{
    public ItemD9A[] items;

    public Item[] answers;

    public int gameIndex;

    public float delayWrong = 0.3f;

    private int rightCount = 0;

    private Item randomAnswer;

    private bool isDoingWrong = false;

    protected override void OnRevertCacheData()
    {
		base.OnRevertCacheData();
        ResetAll();
        // A new order is chosen every time the cache is restored. Progress is not saved.
        int index = Ego.GetRandomGameIndex(0, answers.Length);
        randomAnswer = answers[index];
    }

	override protected void OnDisable()
    {
        base.OnDisable();

        // Cancels a pending reset so it cannot fire after the game is disabled.
        CancelInvoke("Wrong");
    }

    private void OnClickItem(ItemD9A item)
    {
        if(isDoingWrong)
        {
            return;
        }

        int index = System.Array.IndexOf(items, item);

        // For example, with orders {2, 0, 1}, the first click must be items[2], then items[0].
        if(randomAnswer.orders[rightCount] == index)
        {
            rightCount++;
            item.ChangeShow(true, true);

            // Completes once as many correct clicks as items have been made.
            if (rightCount >= items.Length)
            {
                UnLock();
            }
        }
        else
        {
            item.ChangeShow(true, true);

            isDoingWrong = true;

            // Cancels any pending reset so only one Wrong call is queued.
            CancelInvoke("Wrong");
            Invoke("Wrong", delayWrong);
        }
    }

	override protected void BeUnlock()
	{
		base.BeUnlock();

		SetControlEnable(items, false);
	}

    private void Wrong()
    {
        AudioSystem.PlayAudioWith(AudioId.D9AWrong);

        isDoingWrong = false;
        ResetAll();
    }

    private void ResetAll()
    {
        foreach (ItemD9A item in items)
        {
            item.ChangeShow(false, false);
        }

        rightCount = 0;
    }

    [System.Serializable]
    public class Item
    {
        /// <summary>
        /// Item indices in the order they must be clicked.
        /// </summary>
        public List<int> orders = new List<int>();
    }
}
