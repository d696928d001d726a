// Stand-in for the workbench host: the workbench's Micro800 feature ids and validators.
using System;
using System.Text.RegularExpressions;

namespace SELDALOR.Micro800Validator
{
    /// <summary>
    /// The id of each controller feature that has its own configuration manager.
    /// </summary>
    public static class Micro800FeatureConstants
    {
        public static readonly Guid MemoryFeatureGuid = new Guid("5e1da10b-0000-4000-8000-000000000001");
        public static readonly Guid EthernetFeatureGuid = new Guid("5e1da10b-0000-4000-8000-000000000002");
        public static readonly Guid HardFaultFeatureGuid = new Guid("5e1da10b-0000-4000-8000-000000000003");
        public static readonly Guid RealTimeClockFeatureGuid = new Guid("5e1da10b-0000-4000-8000-000000000004");
        public static readonly Guid GeneralFeatureGuid = new Guid("5e1da10b-0000-4000-8000-000000000005");
    }
}

namespace SELDALOR.Micro800Validator.Interface.Factory
{
    public interface IMicro800ValidatorFactory
    {
    }
}

namespace SELDALOR.Micro800Validator.Interface.Memory
{
    public interface IMemoryValidator
    {
    }
}

namespace SELDALOR.Micro800Validator.Factory
{
    using SELDALOR.Micro800Validator.Interface.Factory;

    public class Micro800ValidatorFactory : IMicro800ValidatorFactory
    {
    }
}

namespace SELDALOR.Micro800Validator.Validator.Motion
{
    /// <summary>
    /// Checks motion axis names: at most 40 characters, and an IEC 61131-3 identifier (a letter,
    /// or an underscore and a letter or digit, then letters and digits with single underscores
    /// between them).
    /// </summary>
    public class MotionValidator
    {
        private const int MaxAxisNameLength = 40;
        private static readonly Regex IdentifierRule = new Regex("^([A-Za-z]|_[A-Za-z0-9])(_?[A-Za-z0-9])*$");

        public bool ValidateAxisNameLength(string axisName)
        {
            return axisName.Length <= MaxAxisNameLength;
        }

        public bool ValidateAxisNamingRule(string axisName)
        {
            return IdentifierRule.IsMatch(axisName);
        }
    }
}
