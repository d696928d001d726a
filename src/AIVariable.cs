/*
 * Wraps an IAcfVariable so its name, access rights, direction, modifier, data type, string length
 * and array dimensions can be read and set through IAIVariable, with each property reading or
 * writing the wrapped variable directly. The DataType setter resolves a type name in two steps,
 * first a case-insensitive search of the library's data types and then a symbol lookup on the
 * variable, and it throws when neither finds the name. StringSize and Dimensions act on whatever
 * data type the variable has at that moment, so DataType should be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5;
using ISaGRAF.ISaGRAF5.Aam.Util;
using ISaGRAF.ISaGRAF5.Control;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using SELDALOR.AutomationInterface.Micro800.Types.Variable;

namespace SELDALOR.AutomationInterface.Micro800
{
    public class AIVariable : IAIVariable
    {
        /// <summary>
        /// Every property forwards to this variable, which is supplied by the internal constructor.
        /// </summary>
        private readonly IAcfVariable _acfVariable;
        /// <summary>
        /// Only used in the DataType setter, and it must also implement
        /// IAcfDataTypeCollectionProvider or that explicit cast throws.
        /// </summary>
        private readonly IIsa5Library _isa5Library;

        public string Name
        {
            get { return _acfVariable.Name; }
            set { _acfVariable.Name = value; }
        }

        public AccessRights AccessRights
        {
            get { return _acfVariable.AccessRights; }
            set { _acfVariable.AccessRights = value; }
        }

        public Directions Directions
        {
            // Directions map onto the wrapped variable's Kind.
            get { return _acfVariable.Kind; }
            set { _acfVariable.Kind = value; }
        }

        public Modifiers Modifiers
        {
            get { return _acfVariable.Modifier; }
            set { _acfVariable.Modifier = value; }
        }

        public string DataType
        {
            get { return _acfVariable.DataType.Name; }
            set
            {
                //if the variable is not in the list of types, then the preferred method is using the acfutility. but in order to not break the tests, first look in the datatypes then go to the utility
                var t = ((IAcfDataTypeCollectionProvider)_isa5Library).DataTypes.FirstOrDefault(dt => string.Equals(dt.Name, value, StringComparison.OrdinalIgnoreCase));
                // Symbol lookup is the fallback for names the library list lacks; a name that
                // differs from a listed type only by case is resolved by the first search and
                // never reaches this call.
                t = t ?? _acfVariable.GetAcfSymbol<IAcfDataType>(value);
                // When both lookups fail, the variable keeps its previous data type.
                if (t == null) throw new ArgumentException("Invalid data type name: " + value);
                _acfVariable.DataType = t;
            }
        }

        public int StringSize
        {
            get
            {
                var t = _acfVariable.DataType as IAcfStringType;
                // A result of -1 signals that the current type is not a string type.
                return t != null ? t.Length : -1;
            }
            set
            {
                // Zero or negative sizes are ignored, as are non-string types, so this setter
                // never throws for them.
                if (value > 0)
                {
                    var t = _acfVariable.DataType as IAcfStringType;
                    if (t != null) t.Length = value;
                }
            }
        }

        /// <summary>
        /// Write-only, and each tuple becomes one Range from Item1 to Item2, in list order.
        /// </summary>
        public List<Tuple<uint, uint>> Dimensions
        {
            set
            {
                // A null or empty list leaves the current dimensions untouched.
                if (value != null && value.Any())
                {
                    var d = value.Select(t => new DimensionParserUtilities.Range(t.Item1, t.Item2)).ToList<IAcfRange>();
                    // The dimension update is applied to the IIsa5Variable reached through the
                    // proxy's Remote object, not to the IAcfVariable itself.
                    var v = ((_acfVariable as IIsa5Proxy).Remote) as IIsa5Variable;
                    DimensionParserUtilities.UpdateDataTypeDimension(v, d);
                }
            }
        }

        /// <summary>
        /// Both arguments are stored as given, and only code in this assembly can create the
        /// wrapper.
        /// </summary>
        internal AIVariable(IAcfVariable acfVariable, IIsa5Library library)
        {
            _acfVariable = acfVariable;
            _isa5Library = library;
        }
    }
}
