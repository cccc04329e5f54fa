/*
 * Declares how Spine Unity components expose their AnimationState, Skeleton, SkeletonDataAsset and
 * SkeletonRenderer, plus the callback types for bone updates and mesh generation.
 * ISkeletonAnimation raises UpdateLocal, UpdateWorld and UpdateComplete, each passing the animated
 * component back. MeshGeneratorBuffers bundles the vertex, UV and color arrays with a vertex count
 * and the generator for MeshGeneratorDelegate handlers.
 */
using UnityEngine;
using Spine;

namespace Spine.Unity
{
	public interface IAnimationStateComponent
	{
		AnimationState AnimationState { get; }
	}

	public interface IHasSkeletonComponent
	{
		ISkeletonComponent SkeletonComponent { get; }
	}

	public interface IHasSkeletonDataAsset
	{
		SkeletonDataAsset SkeletonDataAsset { get; }
	}

	public interface IHasSkeletonRenderer
	{
		SkeletonRenderer SkeletonRenderer { get; }
	}

	public interface ISkeletonAnimation
	{
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		Skeleton Skeleton { get; }
	}

	public interface ISkeletonComponent
	{
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}

	public struct MeshGeneratorBuffers
	{
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}

	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);

	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
