// Stand-in for the Noah offer and banner SDK's Unity API (NoahUnity.Noah): keeps what it is given;
// there is never an offer (GetOfferFlag is false), so Offer shows nothing.
namespace NoahUnity
{
	public class Noah
	{
		public enum Orientation
		{
			Landscape,
		}

		private static Noah instance_;

		public static Noah Instance
		{
			get
			{
				if (instance_ == null)
				{
					instance_ = new Noah();
				}
				return instance_;
			}
		}

		public string GUID { get; private set; }
		public bool Suspended { get; private set; }

		public void SetGUID(string guid)
		{
			GUID = guid;
		}

		public bool GetOfferFlag()
		{
			return false;
		}

		public void Offer(string guid, Orientation orientation)
		{
		}

		public void Suspend()
		{
			Suspended = true;
		}

		public void Resume()
		{
			Suspended = false;
		}

		public void CloseBanner()
		{
		}
	}
}
