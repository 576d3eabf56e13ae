using System;
using System.Collections.Generic;
using Talvevan;
using Talvevan.EZZone;

namespace Talvevan.EZZone.Watbus
{
   /// <summary>
   /// Signature for the function to call back into the application's code after the call is complete.
   /// The arguments vary based on the call, but often include a connection object and a callback status
   /// object to indicate if the call was successful.
   /// </summary>
   public delegate void GenericResponse(byte[] Adu, CallbackStatusInfo statusInfo);

   /// <summary>
   /// Returns the Watbus version of the Device.
   /// </summary>
   public delegate void VersionResponse(byte MajorVersion, byte MinorVersion, byte Options, CallbackStatusInfo statusInfo);
   /// <summary>
   /// Return file write status.
   /// </summary>
   public delegate void WriteFileResponse(byte FileInstance, byte BankId, UInt16 FileOffset, UInt16 FileLength, string FileName, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns a subset of the attributes for a member
    /// </summary>
    public delegate void GetSetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns all attributes for a member
    /// </summary>
    public delegate void GetAllAttributesResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns all of the attributes of multiple members
    /// </summary>
    public delegate void GetMultipleAttributesResponse(List<WatbusAttributes> memberAttributes, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns only the value attribute of multiple members
    /// </summary>
    public delegate void GetAllValueResponse(DeviceType deviceType,int zone,Dictionary<int,WatbusAttributes> memberCollection, CallbackStatusInfo statusInfo);
   /// <summary>
   /// Returns a list of functions
   /// </summary>
    public delegate void DiscoverFunctionsResponse(List<int> ListOfFunctions, CallbackStatusInfo statusInfo);
   /// <summary>
   /// Returns a list of instances for a given class
   /// </summary>
    public delegate void ClassInstanceResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns a list of members for a given class
    /// </summary>
    public delegate void ClassMembersResponse(int classId, List<int> membersList, CallbackStatusInfo statusInfo);
   /// <summary>
   /// Returns the range of values and properties of a single attribute
   /// </summary>
    public delegate void DiscoverAttributeResponse(AttributeId Attribute, WatbusAttributes Value, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns a list of classes
    /// </summary>
    public delegate void DeviceClassesResponse(List<int> classList, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns a list of consumer connections for given instances of a function block
    /// </summary>
    public delegate void ConsumerDataResponse(int functionBlock, int instanceQty, List<FunctionBlockConsumerData> instanceData, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns a list of pages supported on a device
    /// </summary>
    public delegate void UiPageInfoResponse(int interfaceSet, List<PageStructure> pageInfo, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns a list of menus associated with a given page
    /// </summary>
    public delegate void UiMenuInfoResponse(int interfaceSet, int pageId, List<MenuStructure> menuInfo, CallbackStatusInfo statusInfo);
    /// <summary>
    /// Returns a list of menu Elements
    /// </summary>
    public delegate void MenuElementsResponse(int interfaceSet, int menuId, int menuInstance, List<Cmi> menuElements, CallbackStatusInfo statusInfo);

    /// <summary>
    /// Returns the name id for a class, not the text; the status tells whether the lookup
    /// succeeded.
    /// </summary>
    public delegate void ClassNameResponse(int classId, int nameId, CallbackStatusInfo statusInfo);

	/// <summary>
	/// Return results of SetRandomValues code.  Test/QA code.
	/// </summary>
	/// <param name="ListOfErrors">Null if no errors, otherwise contains the CMIs of values that had errors.</param>
	public delegate void SetRandomValuesResponse(List<Cmi> ListOfErrors, CallbackStatusInfo statusInfo);

	/// <summary>
	/// Called when a device reset finishes, with the zone that was reset.
	/// </summary>
	public delegate void DeviceResetCallback(int zone, CallbackStatusInfo statusInfo);

    /// <summary>
    /// Return results of GetErrorList function.  List of error/event records, and CMI of instance of error.
    /// </summary>
    /// <param name="ListId">List being returned</param>
    /// <param name="ListOfRecords">List containing the error info.</param>
    public delegate void GetListResponse(eListId ListId, List<ListRecord> ListOfRecords, CallbackStatusInfo statusInfo);

    /// <summary>
    /// Receives discovery details; since the args derive from CancelEventArgs, a handler can set
    /// Cancel.
    /// </summary>
    public delegate void WatbusEventHandler(object o, WatbusEventArgs e);
}
