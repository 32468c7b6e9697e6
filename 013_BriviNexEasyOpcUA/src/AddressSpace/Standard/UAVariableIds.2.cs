using JetBrains.Annotations;

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// IDs of selected OPC Foundation defined UA variables that have universal relevance.
/// </summary>
/// <remarks>
/// This is a collection of constants. For more constants, browse the standard nodesets.
/// </remarks>
public static partial class UAVariableIds
{
    #region FiniteStateMachineType

    /// <summary>
    /// FiniteStateMachineType_AvailableTransitions
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FiniteStateMachineType_AvailableTransitions => LazyFiniteStateMachineType_AvailableTransitions.Value;

    #endregion

    #region FiniteStateVariableType

    /// <summary>
    /// FiniteStateVariableType_Id
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FiniteStateVariableType_Id => LazyFiniteStateVariableType_Id.Value;

    #endregion

    #region FiniteTransitionVariableType

    /// <summary>
    /// FiniteTransitionVariableType_Id
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FiniteTransitionVariableType_Id => LazyFiniteTransitionVariableType_Id.Value;

    #endregion

    #region StateType

    /// <summary>
    /// StateType_StateNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId StateType_StateNumber => LazyStateType_StateNumber.Value;

    #endregion

    #region TransitionType

    /// <summary>
    /// TransitionType_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TransitionType_TransitionNumber => LazyTransitionType_TransitionNumber.Value;

    #endregion

    #region ExpressionGuardVariableType

    /// <summary>
    /// ExpressionGuardVariableType_Expression
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ExpressionGuardVariableType_Expression => LazyExpressionGuardVariableType_Expression.Value;

    #endregion

    #region RationalNumberType

    /// <summary>
    /// RationalNumberType_Numerator
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RationalNumberType_Numerator => LazyRationalNumberType_Numerator.Value;

    /// <summary>
    /// RationalNumberType_Denominator
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RationalNumberType_Denominator => LazyRationalNumberType_Denominator.Value;

    #endregion

    #region VectorType

    /// <summary>
    /// VectorType_VectorUnit
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId VectorType_VectorUnit => LazyVectorType_VectorUnit.Value;

    #endregion

    #region ThreeDVectorType

    /// <summary>
    /// ThreeDVectorType_X
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDVectorType_X => LazyThreeDVectorType_X.Value;

    /// <summary>
    /// ThreeDVectorType_Y
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDVectorType_Y => LazyThreeDVectorType_Y.Value;

    /// <summary>
    /// ThreeDVectorType_Z
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDVectorType_Z => LazyThreeDVectorType_Z.Value;

    #endregion

    #region CartesianCoordinatesType

    /// <summary>
    /// CartesianCoordinatesType_LengthUnit
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId CartesianCoordinatesType_LengthUnit => LazyCartesianCoordinatesType_LengthUnit.Value;

    #endregion

    #region ThreeDCartesianCoordinatesType

    /// <summary>
    /// ThreeDCartesianCoordinatesType_X
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDCartesianCoordinatesType_X => LazyThreeDCartesianCoordinatesType_X.Value;

    /// <summary>
    /// ThreeDCartesianCoordinatesType_Y
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDCartesianCoordinatesType_Y => LazyThreeDCartesianCoordinatesType_Y.Value;

    /// <summary>
    /// ThreeDCartesianCoordinatesType_Z
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDCartesianCoordinatesType_Z => LazyThreeDCartesianCoordinatesType_Z.Value;

    #endregion

    #region OrientationType

    /// <summary>
    /// OrientationType_AngleUnit
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId OrientationType_AngleUnit => LazyOrientationType_AngleUnit.Value;

    #endregion

    #region ThreeDOrientationType

    /// <summary>
    /// ThreeDOrientationType_A
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDOrientationType_A => LazyThreeDOrientationType_A.Value;

    /// <summary>
    /// ThreeDOrientationType_B
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDOrientationType_B => LazyThreeDOrientationType_B.Value;

    /// <summary>
    /// ThreeDOrientationType_C
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDOrientationType_C => LazyThreeDOrientationType_C.Value;

    #endregion

    #region FrameType

    /// <summary>
    /// FrameType_CartesianCoordinates
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FrameType_CartesianCoordinates => LazyFrameType_CartesianCoordinates.Value;

    /// <summary>
    /// FrameType_Orientation
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FrameType_Orientation => LazyFrameType_Orientation.Value;

    /// <summary>
    /// FrameType_Constant
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FrameType_Constant => LazyFrameType_Constant.Value;

    /// <summary>
    /// FrameType_BaseFrame
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FrameType_BaseFrame => LazyFrameType_BaseFrame.Value;

    /// <summary>
    /// FrameType_FixedBase
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FrameType_FixedBase => LazyFrameType_FixedBase.Value;

    #endregion

    #region ThreeDFrameType

    /// <summary>
    /// ThreeDFrameType_CartesianCoordinates
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_CartesianCoordinates => LazyThreeDFrameType_CartesianCoordinates.Value;

    /// <summary>
    /// ThreeDFrameType_Orientation
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_Orientation => LazyThreeDFrameType_Orientation.Value;

    /// <summary>
    /// ThreeDFrameType_CartesianCoordinates_X
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_CartesianCoordinates_X => LazyThreeDFrameType_CartesianCoordinates_X.Value;

    /// <summary>
    /// ThreeDFrameType_CartesianCoordinates_Y
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_CartesianCoordinates_Y => LazyThreeDFrameType_CartesianCoordinates_Y.Value;

    /// <summary>
    /// ThreeDFrameType_CartesianCoordinates_Z
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_CartesianCoordinates_Z => LazyThreeDFrameType_CartesianCoordinates_Z.Value;

    /// <summary>
    /// ThreeDFrameType_Orientation_A
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_Orientation_A => LazyThreeDFrameType_Orientation_A.Value;

    /// <summary>
    /// ThreeDFrameType_Orientation_B
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_Orientation_B => LazyThreeDFrameType_Orientation_B.Value;

    /// <summary>
    /// ThreeDFrameType_Orientation_C
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId ThreeDFrameType_Orientation_C => LazyThreeDFrameType_Orientation_C.Value;

    #endregion

    #region BitFieldType

    /// <summary>
    /// BitFieldType_BitFieldsDefinitions
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId BitFieldType_BitFieldsDefinitions => LazyBitFieldType_BitFieldsDefinitions.Value;

    /// <summary>
    /// BitFieldType_FieldName_Placeholder
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId BitFieldType_FieldName_Placeholder => LazyBitFieldType_FieldName_Placeholder.Value;

    /// <summary>
    /// BitFieldType_OptionalFieldNamee_Placeholder
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId BitFieldType_OptionalFieldNamee_Placeholder => LazyBitFieldType_OptionalFieldNamee_Placeholder.Value;

    #endregion

    #region TransitionEventType

    /// <summary>
    /// TransitionEventType_Transition
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TransitionEventType_Transition => LazyTransitionEventType_Transition.Value;

    /// <summary>
    /// TransitionEventType_Transition_Id
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TransitionEventType_Transition_Id => LazyTransitionEventType_Transition_Id.Value;

    /// <summary>
    /// TransitionEventType_FromState
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TransitionEventType_FromState => LazyTransitionEventType_FromState.Value;

    /// <summary>
    /// TransitionEventType_FromState_Id
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TransitionEventType_FromState_Id => LazyTransitionEventType_FromState_Id.Value;

    /// <summary>
    /// TransitionEventType_ToState
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TransitionEventType_ToState => LazyTransitionEventType_ToState.Value;

    /// <summary>
    /// TransitionEventType_ToState_Id
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TransitionEventType_ToState_Id => LazyTransitionEventType_ToState_Id.Value;

    #endregion

    #region AuditUpdateStateEventType

    /// <summary>
    /// AuditUpdateStateEventType_OldStateId
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId AuditUpdateStateEventType_OldStateId => LazyAuditUpdateStateEventType_OldStateId.Value;

    /// <summary>
    /// AuditUpdateStateEventType_NewStateId
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId AuditUpdateStateEventType_NewStateId => LazyAuditUpdateStateEventType_NewStateId.Value;

    #endregion

    #region OpenFileMode

    /// <summary>
    /// OpenFileMode_EnumValues
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId OpenFileMode_EnumValues => LazyOpenFileMode_EnumValues.Value;

    #endregion

    #region FileDirectoryType

    /// <summary>
    /// FileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory_InputArguments => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory_OutputArguments => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileDirectoryName_Placeholder_CreateFile_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateFile_InputArguments => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateFile_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileDirectoryName_Placeholder_CreateFile_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateFile_OutputArguments => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateFile_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileDirectoryName_Placeholder_DeleteFileSystemObject_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_DeleteFileSystemObject_InputArguments => LazyFileDirectoryType_FileDirectoryName_Placeholder_DeleteFileSystemObject_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy_InputArguments => LazyFileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy_OutputArguments => LazyFileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Size
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Size => LazyFileDirectoryType_FileName_Placeholder_Size.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Writable
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Writable => LazyFileDirectoryType_FileName_Placeholder_Writable.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_UserWritable
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_UserWritable => LazyFileDirectoryType_FileName_Placeholder_UserWritable.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_OpenCount
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_OpenCount => LazyFileDirectoryType_FileName_Placeholder_OpenCount.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Open_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Open_InputArguments => LazyFileDirectoryType_FileName_Placeholder_Open_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Open_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Open_OutputArguments => LazyFileDirectoryType_FileName_Placeholder_Open_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Close_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Close_InputArguments => LazyFileDirectoryType_FileName_Placeholder_Close_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Read_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Read_InputArguments => LazyFileDirectoryType_FileName_Placeholder_Read_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Read_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Read_OutputArguments => LazyFileDirectoryType_FileName_Placeholder_Read_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_Write_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_Write_InputArguments => LazyFileDirectoryType_FileName_Placeholder_Write_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_GetPosition_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_GetPosition_InputArguments => LazyFileDirectoryType_FileName_Placeholder_GetPosition_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_GetPosition_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_GetPosition_OutputArguments => LazyFileDirectoryType_FileName_Placeholder_GetPosition_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_FileName_Placeholder_SetPosition_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_FileName_Placeholder_SetPosition_InputArguments => LazyFileDirectoryType_FileName_Placeholder_SetPosition_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_CreateDirectory_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_CreateDirectory_InputArguments => LazyFileDirectoryType_CreateDirectory_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_CreateDirectory_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_CreateDirectory_OutputArguments => LazyFileDirectoryType_CreateDirectory_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_CreateFile_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_CreateFile_InputArguments => LazyFileDirectoryType_CreateFile_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_CreateFile_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_CreateFile_OutputArguments => LazyFileDirectoryType_CreateFile_OutputArguments.Value;

    /// <summary>
    /// FileDirectoryType_DeleteFileSystemObject_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_DeleteFileSystemObject_InputArguments => LazyFileDirectoryType_DeleteFileSystemObject_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_MoveOrCopy_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_MoveOrCopy_InputArguments => LazyFileDirectoryType_MoveOrCopy_InputArguments.Value;

    /// <summary>
    /// FileDirectoryType_MoveOrCopy_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileDirectoryType_MoveOrCopy_OutputArguments => LazyFileDirectoryType_MoveOrCopy_OutputArguments.Value;

    #endregion

    #region FileSystem

    /// <summary>
    /// FileSystem_CreateDirectory_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileSystem_CreateDirectory_InputArguments => LazyFileSystem_CreateDirectory_InputArguments.Value;

    /// <summary>
    /// FileSystem_CreateDirectory_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileSystem_CreateDirectory_OutputArguments => LazyFileSystem_CreateDirectory_OutputArguments.Value;

    /// <summary>
    /// FileSystem_CreateFile_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileSystem_CreateFile_InputArguments => LazyFileSystem_CreateFile_InputArguments.Value;

    /// <summary>
    /// FileSystem_CreateFile_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileSystem_CreateFile_OutputArguments => LazyFileSystem_CreateFile_OutputArguments.Value;

    /// <summary>
    /// FileSystem_DeleteFileSystemObject_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileSystem_DeleteFileSystemObject_InputArguments => LazyFileSystem_DeleteFileSystemObject_InputArguments.Value;

    /// <summary>
    /// FileSystem_MoveOrCopy_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileSystem_MoveOrCopy_InputArguments => LazyFileSystem_MoveOrCopy_InputArguments.Value;

    /// <summary>
    /// FileSystem_MoveOrCopy_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileSystem_MoveOrCopy_OutputArguments => LazyFileSystem_MoveOrCopy_OutputArguments.Value;

    #endregion

    #region TemporaryFileTransferType

    /// <summary>
    /// TemporaryFileTransferType_ClientProcessingTimeout
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_ClientProcessingTimeout => LazyTemporaryFileTransferType_ClientProcessingTimeout.Value;

    /// <summary>
    /// TemporaryFileTransferType_GenerateFileForRead_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_GenerateFileForRead_InputArguments => LazyTemporaryFileTransferType_GenerateFileForRead_InputArguments.Value;

    /// <summary>
    /// TemporaryFileTransferType_GenerateFileForRead_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_GenerateFileForRead_OutputArguments => LazyTemporaryFileTransferType_GenerateFileForRead_OutputArguments.Value;

    /// <summary>
    /// TemporaryFileTransferType_GenerateFileForWrite_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_GenerateFileForWrite_InputArguments => LazyTemporaryFileTransferType_GenerateFileForWrite_InputArguments.Value;

    /// <summary>
    /// TemporaryFileTransferType_GenerateFileForWrite_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_GenerateFileForWrite_OutputArguments => LazyTemporaryFileTransferType_GenerateFileForWrite_OutputArguments.Value;

    /// <summary>
    /// TemporaryFileTransferType_CloseAndCommit_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_CloseAndCommit_InputArguments => LazyTemporaryFileTransferType_CloseAndCommit_InputArguments.Value;

    /// <summary>
    /// TemporaryFileTransferType_CloseAndCommit_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_CloseAndCommit_OutputArguments => LazyTemporaryFileTransferType_CloseAndCommit_OutputArguments.Value;

    /// <summary>
    /// TemporaryFileTransferType_TransferState_Placeholder_CurrentState
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_TransferState_Placeholder_CurrentState => LazyTemporaryFileTransferType_TransferState_Placeholder_CurrentState.Value;

    /// <summary>
    /// TemporaryFileTransferType_TransferState_Placeholder_CurrentState_Id
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_TransferState_Placeholder_CurrentState_Id => LazyTemporaryFileTransferType_TransferState_Placeholder_CurrentState_Id.Value;

    /// <summary>
    /// TemporaryFileTransferType_TransferState_Placeholder_LastTransition_Id
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId TemporaryFileTransferType_TransferState_Placeholder_LastTransition_Id => LazyTemporaryFileTransferType_TransferState_Placeholder_LastTransition_Id.Value;

    #endregion

    #region FileTransferStateMachineType

    /// <summary>
    /// FileTransferStateMachineType_Idle_StateNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_Idle_StateNumber => LazyFileTransferStateMachineType_Idle_StateNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ReadPrepare_StateNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ReadPrepare_StateNumber => LazyFileTransferStateMachineType_ReadPrepare_StateNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ReadTransfer_StateNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ReadTransfer_StateNumber => LazyFileTransferStateMachineType_ReadTransfer_StateNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ApplyWrite_StateNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ApplyWrite_StateNumber => LazyFileTransferStateMachineType_ApplyWrite_StateNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_Error_StateNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_Error_StateNumber => LazyFileTransferStateMachineType_Error_StateNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_IdleToReadPrepare_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_IdleToReadPrepare_TransitionNumber => LazyFileTransferStateMachineType_IdleToReadPrepare_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ReadPrepareToReadTransfer_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ReadPrepareToReadTransfer_TransitionNumber => LazyFileTransferStateMachineType_ReadPrepareToReadTransfer_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ReadTransferToIdle_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ReadTransferToIdle_TransitionNumber => LazyFileTransferStateMachineType_ReadTransferToIdle_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_IdleToApplyWrite_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_IdleToApplyWrite_TransitionNumber => LazyFileTransferStateMachineType_IdleToApplyWrite_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ApplyWriteToIdle_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ApplyWriteToIdle_TransitionNumber => LazyFileTransferStateMachineType_ApplyWriteToIdle_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ReadPrepareToError_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ReadPrepareToError_TransitionNumber => LazyFileTransferStateMachineType_ReadPrepareToError_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ReadTransferToError_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ReadTransferToError_TransitionNumber => LazyFileTransferStateMachineType_ReadTransferToError_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ApplyWriteToError_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ApplyWriteToError_TransitionNumber => LazyFileTransferStateMachineType_ApplyWriteToError_TransitionNumber.Value;

    /// <summary>
    /// FileTransferStateMachineType_ErrorToIdle_TransitionNumber
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId FileTransferStateMachineType_ErrorToIdle_TransitionNumber => LazyFileTransferStateMachineType_ErrorToIdle_TransitionNumber.Value;

    #endregion

    #region RoleSetType

    /// <summary>
    /// RoleSetType_RoleName_Placeholder_Identities
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RoleName_Placeholder_Identities => LazyRoleSetType_RoleName_Placeholder_Identities.Value;

    /// <summary>
    /// RoleSetType_RoleName_Placeholder_AddIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RoleName_Placeholder_AddIdentity_InputArguments => LazyRoleSetType_RoleName_Placeholder_AddIdentity_InputArguments.Value;

    /// <summary>
    /// RoleSetType_RoleName_Placeholder_RemoveIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RoleName_Placeholder_RemoveIdentity_InputArguments => LazyRoleSetType_RoleName_Placeholder_RemoveIdentity_InputArguments.Value;

    /// <summary>
    /// RoleSetType_RoleName_Placeholder_AddApplication_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RoleName_Placeholder_AddApplication_InputArguments => LazyRoleSetType_RoleName_Placeholder_AddApplication_InputArguments.Value;

    /// <summary>
    /// RoleSetType_RoleName_Placeholder_RemoveApplication_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RoleName_Placeholder_RemoveApplication_InputArguments => LazyRoleSetType_RoleName_Placeholder_RemoveApplication_InputArguments.Value;

    /// <summary>
    /// RoleSetType_RoleName_Placeholder_AddEndpoint_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RoleName_Placeholder_AddEndpoint_InputArguments => LazyRoleSetType_RoleName_Placeholder_AddEndpoint_InputArguments.Value;

    /// <summary>
    /// RoleSetType_RoleName_Placeholder_RemoveEndpoint_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RoleName_Placeholder_RemoveEndpoint_InputArguments => LazyRoleSetType_RoleName_Placeholder_RemoveEndpoint_InputArguments.Value;

    /// <summary>
    /// RoleSetType_AddRole_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_AddRole_InputArguments => LazyRoleSetType_AddRole_InputArguments.Value;

    /// <summary>
    /// RoleSetType_AddRole_OutputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_AddRole_OutputArguments => LazyRoleSetType_AddRole_OutputArguments.Value;

    /// <summary>
    /// RoleSetType_RemoveRole_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleSetType_RemoveRole_InputArguments => LazyRoleSetType_RemoveRole_InputArguments.Value;

    #endregion

    #region RoleType

    /// <summary>
    /// RoleType_Identities
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_Identities => LazyRoleType_Identities.Value;

    /// <summary>
    /// RoleType_ApplicationsExclude
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_ApplicationsExclude => LazyRoleType_ApplicationsExclude.Value;

    /// <summary>
    /// RoleType_Applications
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_Applications => LazyRoleType_Applications.Value;

    /// <summary>
    /// RoleType_EndpointsExclude
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_EndpointsExclude => LazyRoleType_EndpointsExclude.Value;

    /// <summary>
    /// RoleType_Endpoints
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_Endpoints => LazyRoleType_Endpoints.Value;

    /// <summary>
    /// RoleType_CustomConfiguration
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_CustomConfiguration => LazyRoleType_CustomConfiguration.Value;

    /// <summary>
    /// RoleType_AddIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_AddIdentity_InputArguments => LazyRoleType_AddIdentity_InputArguments.Value;

    /// <summary>
    /// RoleType_RemoveIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_RemoveIdentity_InputArguments => LazyRoleType_RemoveIdentity_InputArguments.Value;

    /// <summary>
    /// RoleType_AddApplication_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_AddApplication_InputArguments => LazyRoleType_AddApplication_InputArguments.Value;

    /// <summary>
    /// RoleType_RemoveApplication_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_RemoveApplication_InputArguments => LazyRoleType_RemoveApplication_InputArguments.Value;

    /// <summary>
    /// RoleType_AddEndpoint_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_AddEndpoint_InputArguments => LazyRoleType_AddEndpoint_InputArguments.Value;

    /// <summary>
    /// RoleType_RemoveEndpoint_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId RoleType_RemoveEndpoint_InputArguments => LazyRoleType_RemoveEndpoint_InputArguments.Value;

    #endregion

    #region IdentityCriteriaType_EnumValues

    /// <summary>
    /// IdentityCriteriaType_EnumValues
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId IdentityCriteriaType_EnumValues => LazyIdentityCriteriaType_EnumValues.Value;

    #endregion

    #region WellKnownRole_Anonymous

    /// <summary>
    /// Server_Roles_Anonymous_Identities
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_Anonymous_Identities => LazyWellKnownRole_Anonymous_Identities.Value;

    /// <summary>
    /// Server_Roles_Anonymous_AddIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_Anonymous_AddIdentity_InputArguments => LazyWellKnownRole_Anonymous_AddIdentity_InputArguments.Value;

    /// <summary>
    /// Server_Roles_Anonymous_RemoveIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_Anonymous_RemoveIdentity_InputArguments => LazyWellKnownRole_Anonymous_RemoveIdentity_InputArguments.Value;

    /// <summary>
    /// Server_Roles_Anonymous_AddApplication_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_Anonymous_AddApplication_InputArguments => LazyWellKnownRole_Anonymous_AddApplication_InputArguments.Value;

    /// <summary>
    /// Server_Roles_Anonymous_RemoveApplication_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_Anonymous_RemoveApplication_InputArguments => LazyWellKnownRole_Anonymous_RemoveApplication_InputArguments.Value;

    /// <summary>
    /// Server_Roles_Anonymous_AddEndpoint_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_Anonymous_AddEndpoint_InputArguments => LazyWellKnownRole_Anonymous_AddEndpoint_InputArguments.Value;

    /// <summary>
    /// Server_Roles_Anonymous_RemoveEndpoint_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_Anonymous_RemoveEndpoint_InputArguments => LazyWellKnownRole_Anonymous_RemoveEndpoint_InputArguments.Value;

    #endregion

    #region WellKnownRole_AuthenticatedUser

    /// <summary>
    /// Server_Roles_AuthenticatedUser_Identities
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_AuthenticatedUser_Identities => LazyWellKnownRole_AuthenticatedUser_Identities.Value;

    /// <summary>
    /// Server_Roles_AuthenticatedUser_AddIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_AuthenticatedUser_AddIdentity_InputArguments => LazyWellKnownRole_AuthenticatedUser_AddIdentity_InputArguments.Value;

    /// <summary>
    /// Server_Roles_AuthenticatedUser_RemoveIdentity_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_AuthenticatedUser_RemoveIdentity_InputArguments => LazyWellKnownRole_AuthenticatedUser_RemoveIdentity_InputArguments.Value;

    /// <summary>
    /// Server_Roles_AuthenticatedUser_AddApplication_InputArguments
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static UANodeId WellKnownRole_AuthenticatedUser_AddApplication_InputArguments => LazyWellKnownRole_AuthenticatedUser_AddApplication_InputArguments.Value;

    #endregion

}
