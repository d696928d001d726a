namespace SELDALOR.AutomationInterface.Micro800.Configuration
{
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Linq;
   using ISaGRAF.Acf;
   using ISaGRAF.Acf.Control;
   using ISaGRAF.Acf.Control.Iec61131;
   using ISaGRAF.Acf.Core;
   using ISaGRAF.Acf.Core.Authoring;
   using FenlevioAutomation.ConnectedComponentsWorkbench.CCWUtilities;
   using SELDALOR.AutomationInterface.Logger;

   /// <summary>
   /// The automation object variable manager
   /// </summary>
   internal class MotionVariableManager
   {
      /// <summary>
      /// The Name of the axis data type
      /// </summary>
      private const string AXIS_DATATYPE_NAME = "AXIS_REF";

      /// <summary>
      /// The Name of the feedback axis data type
      /// </summary>
      private const string FEEDBACK_AXIS_DATATYPE_NAME = "FB_AXIS_REF";

      /// <summary>
      /// The logical axis Id field in the AXIS_REF structure.
      /// </summary>
      private const string AXIS_LOGICAL_ID_FIELD = "AxisNo";

      /// <summary>
      /// The "motion diag" datatype name.
      /// </summary>
      private const string MOTION_ENGINE_DIAG_DATATYPE_NAME = "MOTION_DIAG";

      /// <summary>
      /// The name of the system variable that we do not want the user to see in UI
      /// </summary>
      private const string MOTION_ENGINE_DIAG_VARIABLE_NAME = "_MOTION_DIAG";
      /// <summary>
      /// The attribute setting for a system axis variable.
      /// </summary>
      private const Int32 READONLY_ATTRIBUTE_CODE_SETTING = 32560;

      /// <summary>
      /// The logger to use
      /// </summary>
      private static IAILogger _logger;

      /// <summary>
      /// Gets the logger
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private static IAILogger Logger
      {
         // Created lazily on first use. The null check is not locked, so concurrent first calls
         // may each create a logger; the last one written is kept.
         get
         {
            if (_logger == null)
            {
               _logger = AILogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
            }
            return _logger;
         }
      }

      /// <summary>
      /// Gets or sets the camproject.
      /// </summary>
      private IAcfCamProject CamProject { get; set; }

      /// <summary>
      /// Gets the resource.
      /// </summary>
      private IAcfResource AcfResource
      {
         // Always uses the first configuration and its first resource. It throws if the project is
         // not a configuration provider or has no configurations or resources.
         get
         {
            var configurationProvider = CamProject as IAcfConfigurationCollectionProvider;
            IAcfConfiguration configuration = configurationProvider.Configurations[0];
            return (configuration as IAcfResourceCollectionProvider).Resources[0];
         }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="MotionVariableManager"/> class.
      /// </summary>
      /// <param name="camProj">The camproject.</param>
      public MotionVariableManager(IAcfCamProject camProj)
      {
         CamProject = camProj;
      }
      #region Axis Variable

      /// <summary>
      /// Deletes the motion-engine-diag var.
      /// </summary>
      /// <returns></returns>
      public bool DeleteMotionEngineDiagVariable()
      {
         // Deletes whichever variable has the MOTION_DIAG data type, matched by type and not by
         // name. Returns false when there is none.
         var acfVar = GetMotionEngineDiagVar();
         return DeleteVariable(acfVar);
      }

      /// <summary>
      /// Creates the axis variable.
      /// </summary>
      /// <param name="name">The name of the variable.</param>
      /// <param name="logicalId">The internal logical axis ID. </param>
      public bool CreateAxisVariable(string name, ushort logicalId)
      {
         //If variable does not exist, create it
         if (FindAxisVariable(name) != null)
         {
            return true;
         }
         return CreateVariable(AXIS_DATATYPE_NAME, name, logicalId);
      }
      
      /// <summary>
      /// Gets the Datatype with the specified variable data type.
      /// </summary>
      /// <param name="varDataType">Type of the var data.</param>
      /// <returns></returns>
      private IAcfDataType GetAcfDataType(string varDataType)
      {
         IAcfDataTypeCollectionProvider dtcp = CamProject as IAcfDataTypeCollectionProvider;
         if (dtcp == null)
         {
            return null;
         }

         // The type name is matched case-insensitively, unlike the exact match used for
         // MOTION_DIAG.
         return dtcp.DataTypes.FirstOrDefault((dt) => dt.Name.ToUpperInvariant() == varDataType.ToUpperInvariant());
      }

      /// <summary>
      /// Creates a variable in an automation object.
      /// </summary>
      /// <param name="datatypeName">Name of the datatype.</param>
      /// <param name="name">The name.</param>
      /// <param name="logicalId">The internal logical axis ID.</param>
      /// <returns></returns>
      private bool CreateVariable(string datatypeName, string name, ushort logicalId)
      {
         IAcfDataType axisType = GetAcfDataType(datatypeName);
         if (axisType == null)
         {
            Logger.DebugFormat("Failed to get data type: " + name);
            return false;
         }

         IAcfVariableCollectionProvider vcp = this.AcfResource as IAcfVariableCollectionProvider;
         if (vcp == null)
         {
            Logger.DebugFormat("Failed to get variable collection");
            return false;
         }

         // The data type is set before the logical id because the AxisNo field is located through
         // that type's fields and the initial value.
         IAcfVariable newVar = vcp.CreateVariable();
         newVar.DataType = axisType;

         newVar.Name = name;
         SetAxisVariableLogicalId(axisType, newVar, logicalId);
         SetAxisVariableAccessRight(newVar);

         // The variable is added only after it is fully set up, so the collection never holds one
         // that is only partly configured.
         vcp.Variables.Add(newVar);
         return true;
      }

      private bool DeleteVariable(IAcfVariable acfVar)
      {
         IAcfVariableCollectionProvider vcp = this.AcfResource as IAcfVariableCollectionProvider;
         // A null variable still goes to Remove; success depends only on what Remove returns.
         return vcp != null && vcp.Variables.Remove(acfVar);
      }

      /// <summary>
      /// Changes the name of the axis variable from the specified old.
      /// </summary>
      /// <param name="oldName">The old name.</param>
      /// <param name="newName">The new name.</param>
      /// <returns></returns>
      public bool ChangeAxisVariableName(string oldName, string newName)
      {
         IAcfVariable axisVar = FindAxisVariable(oldName);
         if (axisVar == null)
         {
            return false;
         }
         
         // Returns true after renaming, even if newName is already used by another variable.
         axisVar.Name = newName;
         return true;
      }

      /// <summary>
      /// Deletes the axis variable.
      /// </summary>
      /// <param name="name">The name.</param>
      public void DeleteAxisVariable(string name)
      {
         // If there is no such axis variable, null is passed on and nothing is reported.
         IAcfVariable axisVar = FindAxisVariable(name);
         DeleteVariable(axisVar);
      }

      #endregion

      /// <summary>
      /// Creates the hidden _MOTION_DIAG system variable once; an existing variable of the
      /// MOTION_DIAG type leaves everything unchanged.
      /// </summary>
      public void CreateMotionEngineDiagVariable()
      {
         IAcfVariableCollectionProvider vcp = this.AcfResource as IAcfVariableCollectionProvider;
         var motionDiag = GetMotionEngineDiagVar();
         if (motionDiag != null)
         {
            return;
         }

         IAcfDataTypeCollectionProvider dtcp = CamProject as IAcfDataTypeCollectionProvider;

         // The type name must match exactly, including case. A missing type or variable collection
         // throws rather than returning false.
         IAcfDataType motionDiagType = dtcp.DataTypes.FirstOrDefault(dt => dt.Name == MOTION_ENGINE_DIAG_DATATYPE_NAME);
         if (motionDiagType == null)
         {
            throw new Exception("Can not create variable because MOTION_DIAG dataType is invalid!");
         }

         if (vcp == null)
         {
            throw new Exception("Can not get variable collection to create MOTION_DIAG variable");
         }

         motionDiag = vcp.CreateVariable();
         motionDiag.DataType = motionDiagType;

         motionDiag.Name = MOTION_ENGINE_DIAG_VARIABLE_NAME;
         motionDiag.AccessRights = AcfReadWriteAccess.Full;
         motionDiag.Kind = AcfVariableKind.Direct;

         IAcfAttributes myVarAttribute = motionDiag as IAcfAttributes;
         if (myVarAttribute != null)
         {
            // The read-only code with bit 0 set gives 32561, the same value the axis variables
            // get.
            int attrValue = READONLY_ATTRIBUTE_CODE_SETTING;
            attrValue |= 1;
            myVarAttribute.Attributes = attrValue;
         }

         vcp.Variables.Add(motionDiag);
         return;
      }

      /// <summary>
      /// Gets the system variable that's used in specific operations, for instance MOTION_DIAG
      /// </summary>
      /// <returns></returns>
      private IAcfVariable GetMotionEngineDiagVar()
      {
         IAcfVariableCollectionProvider vcp = this.AcfResource as IAcfVariableCollectionProvider;
         if (vcp == null)
         {
            Logger.DebugFormat("Failed to get variable collection provider.");
            return null;
         }
         // Matches by data type, so a MOTION_DIAG variable with any name counts as the diag
         // variable.
         return vcp.Variables.FirstOrDefault((var) => var.DataType.Name == MOTION_ENGINE_DIAG_DATATYPE_NAME);
      }

      /// <summary>
      /// Finds the axis variable.
      /// </summary>
      /// <param name="name">The name of the variable.</param>
      /// <returns>Axis variable</returns>
      private IAcfVariable FindAxisVariable(string name)
      {
         return VariableUtility.FindGlobalVariable(AcfResource, AXIS_DATATYPE_NAME, name);
      }
      /// <summary>
      /// Sets the axis variable logical id.
      /// </summary>
      /// <param name="dataType">Type of the data.</param>
      /// <param name="axisVar">The axis var.</param>
      /// <param name="logicalAxisId">The internal logical axis ID.</param>
      private static void SetAxisVariableLogicalId(IAcfDataType dataType, IAcfVariable axisVar, ushort logicalAxisId)
      {
         IAcfFieldCollectionProvider structProvider = dataType as IAcfFieldCollectionProvider;
         if (structProvider == null)
         {
            return;
         }
         // Only the first AxisNo field whose slot in the initial value is an elementary value is
         // written; if none qualifies, the id is silently not set.
         foreach (IAcfField field in structProvider.Fields)
         {
            if (string.Equals(field.Name, AXIS_LOGICAL_ID_FIELD, StringComparison.OrdinalIgnoreCase))
            {
               IAcfValueCollectionProvider initData = axisVar.InitialValue as IAcfValueCollectionProvider;
               if (initData != null && initData.Values.Count > field.Index)
               {
                  IAcfElementaryValue valueObject = initData.Values[field.Index] as IAcfElementaryValue;
                  if (valueObject != null)
                  {
                     // The invariant culture keeps the digits free of locale formatting, so 3 is
                     // always written as "3".
                     valueObject.StringValue = logicalAxisId.ToString(CultureInfo.InvariantCulture);
                     return;
                  }
               }
            }
         }
      }

      private static void SetAxisVariableAccessRight(IAcfVariable axisVar)
      {
         axisVar.AccessRights = AcfReadWriteAccess.Full;
         axisVar.Kind = AcfVariableKind.Direct;

         IAcfAttributes v = axisVar as IAcfAttributes;
         if (v != null)
         {
            // This is the same attribute word as the read-only code 32560 with bit 0 set.
            v.Attributes = 32561 /*0x7F31*/;
         }
      }
   }
}
