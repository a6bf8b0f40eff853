/*
 * Makes load operations yieldable in coroutines. MoveNext returns true until IsDone, so a yielding
 * coroutine keeps waiting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get
			{
				return null;
			}
		}
		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}

		abstract public bool Update();

		abstract public bool IsDone();
	}
}
