/*
 * Wraps a device statement model and derives the sub-device name, the index and the locking flags
 * from it. A lock is always required, and exclusive reservation depends on the statement type.
 */
namespace  Velvivel.IC.Control.VADetector.Components
{
	
	public class SingleSubDevStmtModel<T> : DevStmtModel<T>, SingleSubDevStmtModelIF where T : DBDeviceStmtModel
	{
		private readonly DBDeviceStmtModel model;

		public SingleSubDevStmtModel(DBDeviceStmtModel model) : base(model)
		{
			this.model = model;
		}

		public StringParam getSubDevName()
        {
			// The alias name is used only when the model has no module name.
			if (model.getModuleName() == null)
				return new StringParam(model.getDevAliasName());
			return new StringParam(model.getModuleName());

		}

		public IntegerParam getSubDevIndex()
        {
			return new IntegerParam(model.getModuleIndex());
		}

        public BoolParam isLockRequired()
        {
			return new BoolParam(true);
		}

		public BoolParam isExclusiveReservationRequired()
		{
			// SINGLESINGLE and MULTIMULTI need no exclusive reservation, while SINGLEMULTI and any
			// other type do.
			switch (model.getStmtType())
            {
                case DBDeviceStmtModel.StmtType.MODULE_SINGLESINGLE:
                case DBDeviceStmtModel.StmtType.MODULE_MULTIMULTI:
					return new BoolParam(false);
                case DBDeviceStmtModel.StmtType.MODULE_SINGLEMULTI:
				return new BoolParam(true);
			}
			return new BoolParam(true);
		}
	}

}
