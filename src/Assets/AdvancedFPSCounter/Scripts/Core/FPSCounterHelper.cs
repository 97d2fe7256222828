using System.Security.Cryptography;
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// FPS level enum. Indicates current level.
	/// </summary>
	public enum FPSLevel : byte
	{
		/// <summary>
		/// Normal FPS level.
		/// </summary>
		Normal = 0,

		/// <summary>
		/// Warning FPS level.
		/// </summary>
		Warning,

		/// <summary>
		/// Critical FPS level.
		/// </summary>
		Critical
	}

	/// <summary>
	/// Operation mode enum.
	/// </summary>
	public enum OperationMode : byte
    {
        /// <summary>
        /// Disabled.
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Low precision.
        /// </summary>
        Background,

        /// <summary>
        /// High precision.
        /// </summary>
        Normal
    }
}
