public enum EmployeeTitle
{
    None	= 0,
	CEO	= 1,
}


public enum FeatureToolCategory
{
    GatheringRequirement = 0,
	DesigningFeature = 1,
	Implementation = 2,
	Testing = 3,
	Release = 4,
	Preparation = 5,
}

/// <summary>
/// unknown is a third value, 2, after male and female.
/// </summary>
public enum Gender
{
    male	= 0,
	female = 1,
    unknown = 2
}
    		
/// <summary>
/// Inactive is 0, so the default PhaseState is Inactive.
/// </summary>
public enum PhaseState
{
    Inactive	= 0,
	Start	= 1,
	Action	= 2,
	Complete	= 3,
}


/// <summary>
/// For choosing how should pixel fitting behave in pixel perfect zooming based on camera viewport/screen height.
/// </summary>
public enum PixelPerfectFitType
{
    /// <summary>
    /// Retro type will calculate a power of 2 that fits in camera's pixels height and zoom to it.
    /// If at 100% then is 1:1 scale. If more or less it will scale accordingly.
    /// </summary>
    Retro,

    /// <summary>
    /// The smooth type will just attempt to scale up or down on integers such that the game could look perfect in most resolutions.
    /// Camera will zoom so that is always an integer.
    /// </summary>
    Smooth
}    


/// <summary>
/// For choosing how should sprites are zoomed to match camera's pixel height.
/// </summary>
public enum PixelPerfectZoomMode
{
    /// Camera should have a defined constant zoom value.
    ConstantZoom,

    /// Camera will result in zoom that matches TargetHeight value from the center of the screen.
    TargetHeight
}


/// <summary>
/// Values run 0 to 29 without gaps. none is 25 rather than last, so later screens sit above it.
/// </summary>
public enum UIName
{
    Feature	= 0,
	FeatureEmployeeSelect	= 1,
	FeatureBarSelect	= 2,
	Research	= 3,
	ResearchEmployeeSelect	= 4,
	Email	= 5,
	MessageBox	= 6,
	Shop	= 7,
	Release	= 8,
	ReleaseResult	= 9,
	EmployeeList	= 10,
	Vacation	= 11,
	Training	= 12,
	Hire	= 13,
	HireSelect	= 14,
	Marketing	= 15,
	MarketingSelect	= 16,
	CompanyProfile	= 17,
	MarketShare	= 18,
	GameOver	= 19,
	contractwork	= 20,
	exhibition	= 21,
	patent	= 22,
	upgradeoffice	= 23,
	featuretooltraining	= 24,
	none	= 25,
	tutorial = 26,
	revision = 27,
	demoend = 28,
	demoendnotif = 29,
}
