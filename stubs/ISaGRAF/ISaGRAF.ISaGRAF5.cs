// Stand-in for the workbench host: the engine's array dimension helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Control;

namespace ISaGRAF.ISaGRAF5
{
    public static class DimensionParserUtilities
    {
        public class Range : IAcfRange
        {
            public Range(uint lower, uint upper)
            {
                Lower = lower;
                Upper = upper;
            }

            public uint Lower { get; set; }

            public uint Upper { get; set; }
        }

        /// <summary>
        /// Gives the variable the array dimensions.
        /// </summary>
        public static void UpdateDataTypeDimension(IIsa5Variable variable, IList<IAcfRange> dimensions)
        {
            variable.Dimensions.Clear();
            foreach (var d in dimensions)
            {
                variable.Dimensions.Add(new Range(d.Lower, d.Upper));
            }
        }
    }
}
