public enum TypeIcon {
	Sale,
	Effects
}
