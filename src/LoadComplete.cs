/*
 * Callback signatures for a texture load's success and its failure.
 */
using FairyGUI;

// Texture
public delegate void LoadCompleteCallback(NTexture texture);

public delegate void LoadErrorCallback(string error);
