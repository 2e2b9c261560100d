/*
 * Data-free PropertyAttribute marker that a property drawer can match.
 */
using UnityEngine;

namespace Light2D
{
	public class ReadOnlyAttribute : PropertyAttribute
	{
	}
}
