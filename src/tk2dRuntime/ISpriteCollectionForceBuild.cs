namespace tk2dRuntime
{
	/// <summary>
	/// Editor only.
	/// Data structures can implement this interface so they are rebuilt on reimport of sprite collections (and anything else using this collection).
	/// The [tk2dBuildUtils].NotifyAttachedSpriteCollectionChange would typically call UsesSpriteCollection on all builders 
	/// (or potentially all configured text meshes - since this is an editor only interface and doesn't know about these) 
	/// and request a rebuild if necessary, in response to a tk2dSpriteCollectionBuilder.IfPerformedOnSpriteCollection event.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// True if using the sprite collection
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
	
		/// <summary>
		/// If your data structure uses a sprite collection, rebuild it
		/// </summary>
		void ForceBuild();
	}
}
