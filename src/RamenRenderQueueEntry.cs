/// <summary>
/// Pairs a render ID and a placement data set with a done flag, which defaults to false.
/// </summary>
public class RamenRenderQueueEntry {
	public string RenderID;
	public RamenEditorPlacementDataSet PlacementDataSet;
	public bool IsDone;

	public RamenRenderQueueEntry(string id ,RamenEditorPlacementDataSet pdataset, bool done = false ){
		RenderID = id;
		PlacementDataSet = pdataset;
		IsDone = done;
	}

};
