// Stand-in for the Spine runtime: a skeleton animation whose skeleton has an alpha.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public Spine.Skeleton skeleton = new Spine.Skeleton ();
}

namespace Spine
{
	public class Skeleton
	{
		public float A = 1;
	}
}
