using System;

/// <summary>
/// The company's cost factors, kept and saved with the Game. Each multiplies a price, so 1 leaves
/// it unchanged.
/// </summary>
[Serializable]
public class multiplier {
	public float Featurecostmultiplier = 1;
	public float Trainingcostmultiplier = 1;
	public float Vacationcostmultiplier = 1;

	public multiplier () {
	}

	public multiplier (multiplier copy) {
		Featurecostmultiplier = copy.Featurecostmultiplier;
		Trainingcostmultiplier = copy.Trainingcostmultiplier;
		Vacationcostmultiplier = copy.Vacationcostmultiplier;
	}
}
