// CupScene.MenuPanelCommonAndCupInfo imports this namespace; none of its types is left in this code, so it is declared
// empty for the import to resolve.
namespace UI.Common { }
