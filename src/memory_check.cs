/*
 * Shows the Unity profiler's allocated, unused reserved and total reserved memory in MB, refreshed
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;
public sealed class memory_check : MonoBehaviour
{
	public float Used;
	public float Unused;
	public float Total;

	public Text Text_Used;
	public Text Text_UnUsed;
	public Text Text_Total;

	public void Update() {
		// Bytes shifted right by 10 give whole KB, then / 1024 gives MB: 5,242,880 bytes gives
		// 5120, shown as 5.0.
		Used   = ( Profiler.GetTotalAllocatedMemoryLong() >> 10 ) / 1024f;	// 使用中(free以外)
		Unused = ( Profiler.GetTotalUnusedReservedMemoryLong() >> 10) / 1024f;	// 開放中(free)
		Total  = ( Profiler.GetTotalReservedMemoryLong() >> 10 )  / 1024f;	// Total(Used + UnUsed)

		Text_Used.text = Used.ToString("0.0") + " MB";
		Text_UnUsed.text = Unused.ToString("0.0") + " MB";
		Text_Total.text = Total.ToString("0.0") + " MB";
	}
}
