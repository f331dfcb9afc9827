/*
 * Holds one shared, lazily created container of the statement controllers' collaborators: skills
 * factory, model validator, model transformer, cell pool and cell controller. Callers store them
 * through the setters and read them through the getters. Every getter returns null until its value
 * is set, except the model transformer getter, which creates a default on first read.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// <para>
	/// ELCDetectorStmtDependencies - container for stmt specific properties (rather to avoid singletons).
	/// </para>
	/// </summary>
	public class ELCDetectorStmtDependencies
	{

		private static ELCDetectorStmtDependencies instance = null;

		private DevSkillsFactoryIF skillsFactoryIF = null;

		private ModelValidatorIF modelValidatorIF = null;

		private ModelTransformerIF modelTransformerIF = null;

		private ELCDCellPoolIF elcdCellPool;

		private ELCDCellControllerIF elcdCellController;

		/// <summary>
		/// Private, so getInstance is the only way to obtain an object.
		/// </summary>
		private ELCDetectorStmtDependencies()
		{

		}

		public static ELCDetectorStmtDependencies getInstance()
		{
			// Built on the first call; every later call returns that same object.
			if (instance == null)
			{
				instance = new ELCDetectorStmtDependencies();
			}
			return instance;
		}

		public DevSkillsFactoryIF getDevSkillsFactory()
		{
			return skillsFactoryIF;
		}

		private void setDevSkillsFactory(DevSkillsFactoryIF skillsFactoryIF)
		{
			this.skillsFactoryIF = skillsFactoryIF;
		}

		public ModelValidatorIF getModelValidator()
		{
			return modelValidatorIF;
		}

		public void setModelValidator(ModelValidatorIF modelValidatorIF)
		{
			this.modelValidatorIF = modelValidatorIF;
		}

		public ModelTransformerIF getModelTransformer()
		{
			// If none was set, a default ModelTransformer is created here and kept. Passing null
			// to setModelTransformer makes the next read create a fresh one.
			if (modelTransformerIF == null)
			{
				modelTransformerIF = new ModelTransformer();
			}
			return modelTransformerIF;
		}

		public void setModelTransformer(ModelTransformerIF modelTransformerIF)
		{
			this.modelTransformerIF = modelTransformerIF;
		}

	public ELCDCellPoolIF getElcdCellPool()
	{
		return elcdCellPool;
	}

	public void setElcdCellPool(ELCDCellPoolIF elcdCellPool)
	{
		this.elcdCellPool = elcdCellPool;
	}

	public ELCDCellControllerIF getElcdCellController()
	{
		return elcdCellController;
	}

	public void setElcdCellController(ELCDCellControllerIF elcdCellController)
	{
		this.elcdCellController = elcdCellController;
	}

	}
}
