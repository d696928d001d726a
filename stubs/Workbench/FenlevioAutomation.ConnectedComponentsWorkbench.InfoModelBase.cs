// Stand-in for the workbench host: the base of the workbench's controller configuration model.
using System;
using System.Globalization;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// A CIP configuration object of a controller, known by the GUID of its kind.
    /// </summary>
    public interface ICIPConfigObject
    {
        Guid GetGuid();

        bool Matches(ICIPConfigObject other);
    }

    public abstract class CIPObject : ICIPConfigObject
    {
        /// <summary>
        /// The catalog data of the controller the object belongs to.
        /// </summary>
        public object ControllerData { get; set; }

        public abstract Guid GetGuid();

        /// <summary>
        /// Two objects match when they are of the same kind.
        /// </summary>
        public bool Matches(ICIPConfigObject other)
        {
            return other != null && other.GetGuid() == GetGuid();
        }
    }

    public class CIPObjectChangedEventArgs : EventArgs
    {
        public CIPObjectChangedEventArgs(ICIPConfigObject cipObject, bool isRemoved)
        {
            CipObject = cipObject;
            IsRemoved = isRemoved;
        }

        public ICIPConfigObject CipObject { get; private set; }

        public bool IsRemoved { get; private set; }
    }

    /// <summary>
    /// A firmware revision written as "major.minor".
    /// </summary>
    public class MajorMinorRevision
    {
        public MajorMinorRevision(string revision)
        {
            var parts = revision.Split('.');
            MajorRev = ushort.Parse(parts[0], CultureInfo.InvariantCulture);
            MinorRev = parts.Length > 1 ? ushort.Parse(parts[1], CultureInfo.InvariantCulture) : (ushort)0;
        }

        private MajorMinorRevision()
        {
        }

        public ushort MajorRev { get; set; }

        public ushort MinorRev { get; set; }
    }

    /// <summary>
    /// The identity a controller reports: vendor, product and firmware revision.
    /// </summary>
    public class CIPProductID
    {
        private const ushort PlcVendorId = 1;

        private CIPProductID()
        {
        }

        public ushort VendorID { get; set; }

        public string ProductName { get; set; }

        public ushort ProductCode { get; set; }

        public MajorMinorRevision Revision { get; set; }

        /// <summary>
        /// The product id of a controller of the workbench's own vendor.
        /// </summary>
        public static CIPProductID ABPLCProductID(string catalogId, UInt16 productCode, MajorMinorRevision revision)
        {
            return new CIPProductID { VendorID = PlcVendorId, ProductName = catalogId, ProductCode = productCode, Revision = revision };
        }
    }
}
