// Background music tracks; each name matches a child AudioSource of the BGMManager.
public enum BGMType {
	Main,
	Field,
	Fever
}
