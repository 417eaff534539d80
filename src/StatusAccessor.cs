/// <summary>
/// Entry to the status of the logged-in user, shared by every scene.
/// </summary>
public static class StatusAccessor
{
	static Status status_;

	public static Status Status
	{
		get
		{
			if (status_ == null)
			{
				status_ = new Status();
			}
			return status_;
		}
	}
}
