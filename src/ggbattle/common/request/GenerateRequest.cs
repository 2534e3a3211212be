/*
 * A queued deploy of one card: unit id, due block, target coordinates, position slot and status.
 * TeamBattle moves it from WAIT_DEPLOY to DEPLOY when the first stage runs, and removes it after
 * the clone is placed.
 */
namespace ggbattle.common.request
{
	public class GenerateRequest
	{

		/// <summary>
		/// Has no initializer, so it is 0, and new requests start with that status.
		/// </summary>
		public static int WAIT_DEPLOY;
		public static int DEPLOY = 1;
		private int unitId;
		private long generateBlock;
		private float posX;
		private float posY;
		private int position;
		private int status = WAIT_DEPLOY;

		public GenerateRequest()
		{
		}

		/// <summary>
		/// Only the unit id, due block and coordinates are set. position stays 0 unless assigned,
		/// and TeamBattle hands it to shadowClone as it stands.
		/// </summary>
		public GenerateRequest(int generateBlock, int unitId, int level, float posX, float posY)
		{
			this.unitId = unitId;
			this.generateBlock = generateBlock;
			this.posX = posX;
			this.posY = posY;
		}

		public virtual int UnitId
		{
			get
			{
				return unitId;
			}
			set
			{
				this.unitId = value;
			}
		}

		public virtual long GenerateBlock
		{
			get
			{
				return generateBlock;
			}
			set
			{
				this.generateBlock = value;
			}
		}
		public virtual float PosX
		{
			get
			{
				return posX;
			}
			set
			{
				this.posX = value;
			}
		}

		public virtual float PosY
		{
			get
			{
				return posY;
			}
			set
			{
				this.posY = value;
			}
		}

		public virtual int Position
		{
			get
			{
				return position;
			}
			set
			{
				this.position = value;
			}
		}

		public virtual int Status
		{
			get
			{
				return status;
			}
			set
			{
				this.status = value;
			}
		}


	}

}
