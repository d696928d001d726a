// Stand-in for the workbench host: the motion metadata of the controllers and the CIP motion
// objects.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace SELDALOR.Micro800.Motion
{
    /// <summary>
    /// The Motion element of a controller: the controller it applies to, the firmware major
    /// revisions it does not apply to, and its pulse train outputs.
    /// </summary>
    [XmlRoot("Motion")]
    public class MotionTDB
    {
        [XmlAttribute]
        public string Target { get; set; }

        /// <summary>
        /// A comma-separated list of firmware major revisions.
        /// </summary>
        [XmlAttribute]
        public string RevisionException { get; set; }

        [XmlElement("PTO")]
        public List<PTO> PTOS { get; set; }
    }

    /// <summary>
    /// A pulse train output, which drives one axis.
    /// </summary>
    public class PTO
    {
        [XmlAttribute]
        public string Name { get; set; }
    }

    /// <summary>
    /// The feedback motion element: the high speed counters that can read an axis back.
    /// </summary>
    [XmlRoot("Motion")]
    public class FBMotionTDB
    {
        [XmlAttribute]
        public string Target { get; set; }

        [XmlElement("HSC")]
        public List<PTO> HSCS { get; set; }
    }

    /// <summary>
    /// The motion axes configured on a controller.
    /// </summary>
    public class CIPMotion : CIPObject
    {
        public CIPMotion(MotionTDB motion)
        {
            ConfiguredAxis = new List<Axis>();
        }

        private CIPMotion()
            : this(null)
        {
        }

        public List<Axis> ConfiguredAxis { get; set; }

        public Axis AddAxis(string name, ushort logicalAxisId)
        {
            var axis = new Axis { Name = name, LogicalAxisId = logicalAxisId };
            ConfiguredAxis.Add(axis);
            return axis;
        }

        public void RemoveAxis(ushort logicalAxisId)
        {
            ConfiguredAxis.RemoveAll(axis => axis.LogicalAxisId == logicalAxisId);
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPMotion;
        }

        public class Axis
        {
            public string Name { get; set; }

            public ushort LogicalAxisId { get; set; }
        }
    }

    /// <summary>
    /// The feedback axes configured on a controller.
    /// </summary>
    public class CIPFBMotion : CIPObject
    {
        public CIPFBMotion(FBMotionTDB feedbackMotion)
        {
            ConfiguredFBAxis = new List<CIPMotion.Axis>();
        }

        private CIPFBMotion()
            : this(null)
        {
        }

        public List<CIPMotion.Axis> ConfiguredFBAxis { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPFBMotion;
        }
    }
}
