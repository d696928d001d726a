using System;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.LCD
{
    /// <summary>
    /// This class represents a helper class to convert the contrast value to its actual range and vise versa.
    /// </summary>
    internal static class LcdContrastHelper
    {
        #region Private Constants

        /// <summary>
        /// The lower Limit of the LCD contrast
        /// </summary>
        private const Int32 ContrastLowerLimit = 15;

        /// <summary>
        /// The upper limit of the LCD Contrast.
        /// </summary>
        private const Int32 ContrastUpperLimit = 35;

        #endregion Private Constants

        #region Internal Method
        
        // Why are we multiplying by 20, Because for 100 values in step of 5 
        // we have 20 values that lie between 15 and 35
        /// <summary>
        /// Calculates the contrast in percentage based on the actual contrast value.
        /// </summary>
        /// <param name="actualContrast">The contrast actual value</param>
        /// <returns>The contrast in percentage.</returns>
        internal static UInt16 ComputeContrastIntoPercentage(UInt16 actualContrast)
        {
            // Maps 15..35 onto 0..100. For example, 25 gives (10 / 20) * 100 = 50. The cast
            // truncates the result, so 16 gives 5.
            return (UInt16)(((actualContrast - ContrastLowerLimit) / 20f) * 100f);
        }

        // Why are we multiplying by 20, Because for 100 values in step of 5 
        // we have 20 values that lie between 15 and 35
        /// <summary>
        /// Calculates the contrast into its actual range.
        /// </summary>
        /// <param name="contrast">The contrast value in percentage</param>
        /// <returns>The contrast in its actual range.</returns>
        internal static UInt16 ComputeContrastIntoActualRange(Int32 contrast)
        {
            // The inverse mapping. For example, 50 gives 50 * 20 / 100 + 15 = 25. Fractions
            // truncate, so 7 gives 16.4 and returns 16. That makes 16 round-trip through 5 back to
            // 16.
            return (UInt16)(((contrast * 20) / 100.0) + ContrastLowerLimit);
        }


        #endregion Internal Method
    }
}
