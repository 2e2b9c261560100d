using System;

namespace frame8.Logic.Misc.Other.Extensions {
	/// <summary>
	/// Array extension methods.
	/// </summary>
	public static class ArraysExtensions {
		/// <summary>
		/// For each value checks if it is between specified min max inclusive.
		/// </summary>
		public static bool IsBetween(this float[] arr/* this*/, float[] minInclusive, float[] maxInclusive) {
			// Bounds arrays must be at least arr.Length long; an empty arr returns true.
			for(int i=0;i<arr.Length;i++) if(arr[i]<minInclusive[i] || arr[i]>maxInclusive[i]) return false;
			return true;
		}
		/// <summary>
		/// Allocates size of the array exactly and calls comp version of get array with result.
		/// </summary>
		public static T[] GetRotatedArray<T>(this T[] arr/* this*/, int rotateAmount) {
			// Result is the same length as the input; an empty input gives an empty array.
			T[] result = new T[arr.Length];
			arr.GetRotatedArray(result, rotateAmount);
			return result;
		}
		/// <summary>
		/// Returns rotated array in the specified result array. Normally it creates new array every time its called, so this version allows you not to create a new array.
		/// rotateAmount specifies how many items to move to right 
		/// (rotateAmount+arr.Length is used for negative amounts)
		/// (no destination array bounds checks are made)
		/// </summary>
		public static void GetRotatedArray<T>(this T[] arr/* this*/, T[] result, int rotateAmount) {
			int len = arr.Length;

			// Zero rotation is a plain copy; result must hold at least len items.
			if(rotateAmount == 0) {
				Array.Copy(arr, result, len);
				return;
			}
			// Negative amounts rotate left: with length 5, -1 becomes 4.
			if(rotateAmount<0) rotateAmount += len;
			// Amounts of len or more, or of -len or less, are rejected rather than wrapped.
			if(Math.Abs(rotateAmount)>=len) throw new InvalidOperationException(); // cant rotate more than its length
			
			// copy all items from [0, len-rotateAmount] to array [rotateAmount]
			Array.Copy(arr, 0, result, rotateAmount, len-rotateAmount);
			// copy all items from [len-rotateAmount, rotateAmount] to array [0]
			Array.Copy(arr, len-rotateAmount, result, 0, rotateAmount);
		}
	}
}
