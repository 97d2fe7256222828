/// <summary>
/// Members take implicit values 0 to 13 in order. PlayerInfoSave stores a Language, so reordering
/// changes what saved values mean.
/// </summary>
public enum Language
{
	_EN,
	_ENUSA,  //  US EN
	_WSH,
	_FR,
	_ES,
	_IT,
	_PT, // POR, BRA
	_RU, // RUS
	_JP, // JAP
	_CH,
	_KO, // KOR
	_ML,
	_HI,
	_GR
}
