using UnityEngine;

namespace CodeStage.AdvancedFPSCounter.Labels
{
	/// <summary>
	/// LabelAnchor enum. Indicates possible anchor of the label parts on screen.
	/// </summary>
	public enum LabelAnchor : byte
	{ 
		/// <summary>
		/// Upper left.
		/// </summary>
		UpperLeft,
		/// <summary>
		/// Upper right.
		/// </summary>
		UpperRight,
		/// <summary>
		/// Lower left.
		/// </summary>
		LowerLeft,
		/// <summary>
		/// Lower right.
		/// </summary>
		LowerRight,
		/// <summary>
		/// Upper center.
		/// </summary>
		UpperCenter,
		/// <summary>
		/// Lower center.
		/// </summary>
		LowerCenter
	}
}
