/*
 * Level root that hides fakieObj on awake and loads MainScene if the manager never initialised.
 */
using UnityEngine;

namespace Prinebex
{
	public class LevelObject:BaseObject
	{
		[Header("Other")]
		public GameObject fakieObj;

		protected override void OnAwake ()
		{
			base.OnAwake ();
			if(fakieObj != null)
			{
				fakieObj.SetActive(false);
			}

			if(!EgoManager.Inited)
			{
				Application.LoadLevel("MainScene");
			}		
		}
	}
}
