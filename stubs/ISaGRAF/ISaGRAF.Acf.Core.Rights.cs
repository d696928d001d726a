// Stand-in for the workbench host: the feature matrix that grants or denies workbench features.
using System;
using System.Collections.Generic;
using System.Security;

namespace ISaGRAF.Acf.Core.Rights
{
    /// <summary>
    /// The service type under which the feature matrix is registered.
    /// </summary>
    public interface SAcfFeatureMatrix
    {
    }

    public class AcfFeatureMatrix : SAcfFeatureMatrix
    {
        public AcfFeatureMatrix(IServiceProvider services)
        {
        }
    }

    public enum AcfFeaturePermissionAccess
    {
        Allow,
        Deny
    }

    public static class AcfFeatureMatrixUtility
    {
        private static readonly AcfGlobalFeatureMatrix globalFeatureMatrix = new AcfGlobalFeatureMatrix();

        public static AcfGlobalFeatureMatrix GlobalFeatureMatrix
        {
            get { return globalFeatureMatrix; }
        }
    }

    /// <summary>
    /// Holds one local feature matrix per id.
    /// </summary>
    public class AcfGlobalFeatureMatrix
    {
        private readonly Dictionary<Guid, AcfLocalFeatureMatrix> localMatrices = new Dictionary<Guid, AcfLocalFeatureMatrix>();

        public Guid New(Guid id)
        {
            lock (localMatrices)
            {
                localMatrices[id] = new AcfLocalFeatureMatrix();
            }
            return id;
        }

        public AcfLocalFeatureMatrix GetLocalFeatureMatrix(Guid id)
        {
            lock (localMatrices)
            {
                return localMatrices[id];
            }
        }
    }

    /// <summary>
    /// The feature definitions of one matrix, and whether its features are allowed.
    /// </summary>
    public class AcfLocalFeatureMatrix
    {
        private SecurityElement featureDefinitions;

        public AcfFeaturePermissionAccess FeaturePermissionAccess { get; set; }

        public void New(SecurityElement definitions)
        {
            featureDefinitions = definitions;
        }
    }
}
