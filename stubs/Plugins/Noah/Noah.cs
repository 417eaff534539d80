// Stand-in for the Noah offer and banner SDK's Unity API (NoahUnity.Noah): keeps nothing that it
// is given; there is never an offer (GetOfferFlag is false), so Offer shows nothing.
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

		public void SetGUID(string guid)
		{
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
		}

		public void Resume()
		{
		}

		public void CloseBanner()
		{
		}
	}
}
