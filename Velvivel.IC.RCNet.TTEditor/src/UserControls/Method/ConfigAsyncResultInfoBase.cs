/*
 * Holds the configuration of one asynchronous result: its guid, type, queue index, virtual-channel
 * flag, raw data channel and queue and publish flags. Each setter is internal and raises
 * PropertyChanged only when the value really changes. Values arrive in three ways: from capability
 * info through CopyFromCapabilities, from another instance through OnCopyFrom, or as defaults at
 * construction. All serializer hooks throw NotSupportedException, so instances cannot be written
 * to or read from serializer objects.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public abstract class ConfigAsyncResultInfoBase : ConfigPart, IAsyncResultConfigInfo
	{
		
		#region Guid Property
		private string m_guid;

		public string Guid
		{
			get { return m_guid; }
			internal set
			{
				if (m_guid != value)
				{
					m_guid = value;
					OnPropertyChanged("Guid");
				}
			}
		} 
		#endregion

		#region Type Property

		private string m_type;
		public string Type
		{
			get { return m_type; }
			internal set
			{
				if (m_type != value)
				{
					m_type = value;
					OnPropertyChanged("Type");
				}
			}
		}

		#endregion

		#region QueueIndexZeroBased Property

		private int m_queueIndexZeroBased;

		public int QueueIndexZeroBased
		{
			get { return m_queueIndexZeroBased; }
			internal set
			{
				if (m_queueIndexZeroBased != value)
				{
					m_queueIndexZeroBased = value;
					OnPropertyChanged("QueueIndexZeroBased");
				}
			}
		}
		#endregion

		#region IsVirtualChannel Property

		private bool m_isVirtualChannel;

		public bool IsVirtualChannel
		{
			get { return m_isVirtualChannel; }
			internal set
			{
				if (m_isVirtualChannel != value)
				{
					m_isVirtualChannel = value;
					OnPropertyChanged("IsVirtualChannel");
				}
			}
		}
		#endregion

		#region RawDataChannel Property
		private int m_rawDataChannel;

		public int RawDataChannel
		{
			get { return m_rawDataChannel; }
			internal set
			{
				if (m_rawDataChannel != value)
				{
					m_rawDataChannel = value;
					OnPropertyChanged("RawDataChannel");
				}
			}
		}
		#endregion

		#region QueueResult Property
		private bool m_queueResult;

		public bool QueueResult
		{
			get { return m_queueResult; }
			internal set
			{
				if (m_queueResult != value)
				{
					m_queueResult = value;
					OnPropertyChanged("QueueResult");
				}
			}
		}
		#endregion

		#region PublishResult Property
		private bool m_publishResult;

		public bool PublishResult
		{
			get { return m_publishResult; }
			internal set
			{
				if (m_publishResult != value)
				{
					m_publishResult = value;
					OnPropertyChanged("PublishResult");
				}
			}
		}
		#endregion
		
		/// <summary>
		/// This constructor passes no default data and does not call SetDefaults, so every field
		/// keeps its type default.
		/// </summary>
		protected ConfigAsyncResultInfoBase(ConfigBaseType root)
			: base(false, root, null)
		{

		}

		protected ConfigAsyncResultInfoBase(bool isInfrastructure, ConfigBaseType root, ConfigAsyncResultInfoBase defaultData)
			: base(isInfrastructure, root, defaultData)
		{
			// SetDefaults writes the fields directly, so no PropertyChanged is raised during
			// construction. A null defaultData throws NullReferenceException there.
			SetDefaults(defaultData);
		}

		public void CopyFromCapabilities(IAsyncResultCapabilityInfoBase capObj)
		{
			OnCopyFromCapabilities(capObj);
		}

		protected virtual void OnCopyFromCapabilities(IAsyncResultCapabilityInfoBase capObj)
		{
			// QueueIndexZeroBased is not touched here and keeps its current value. Guid is derived
			// from the data channel and the virtual flag, so two capabilities with the same pair
			// get the same Guid.
			this.Type = capObj.ResultType;
			this.QueueResult = capObj.QueueResult;
			this.RawDataChannel = capObj.DataChannel;
			this.IsVirtualChannel = capObj.IsVirtualChannel;
			this.Guid = AsyncResultConfigHelper.CreateGuid(capObj.DataChannel, capObj.IsVirtualChannel);
			this.PublishResult = capObj.PublishResult;
		}

		protected override object CreateSerializerObject()
		{
			throw new NotSupportedException("AsyncResultConfigInfoBase does not support CreateSerializerObject due to ist not serializable");
		}

		protected override void OnCopyFromSerializer(object serObj)
		{
			throw new NotSupportedException("AsyncResultConfigInfoBase does not support OnCopyFromSerializer due to ist not serializable");
		}

		protected override void OnCopyToSerializer(object serObj)
		{
			throw new NotSupportedException("AsyncResultConfigInfoBase does not support OnCopyToSerializer due to ist not serializable");
		}

		/// <summary>
		/// Unlike the capability copy, this also copies QueueIndexZeroBased. Each assignment goes
		/// through its setter, so PropertyChanged fires only for fields that differ from src.
		/// </summary>
		protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
		{
			base.OnCopyFrom(src);
			
			ConfigAsyncResultInfoBase srcObj = (ConfigAsyncResultInfoBase)src;

			this.Guid = srcObj.Guid;
			this.Type = srcObj.Type;
			this.QueueIndexZeroBased = srcObj.QueueIndexZeroBased;
			this.QueueResult = srcObj.QueueResult;
			this.IsVirtualChannel = srcObj.IsVirtualChannel;
			this.RawDataChannel = srcObj.RawDataChannel;
			this.PublishResult = srcObj.PublishResult;

		}

		private void SetDefaults(ConfigAsyncResultInfoBase defaultData)
		{
			this.m_guid = defaultData.Guid;
			this.m_type = defaultData.Type;
			this.m_queueIndexZeroBased = defaultData.QueueIndexZeroBased;
			this.m_isVirtualChannel = defaultData.IsVirtualChannel;
			this.m_rawDataChannel = defaultData.RawDataChannel;
			this.m_queueResult = defaultData.QueueResult;
			this.m_publishResult = defaultData.PublishResult;
		}

	}
}
