/*
 * Enumerations of gender and education level categories for ad metadata, each starting with
 * Unknown.
 */
namespace AdColony {

    public enum AdMetadataGenderType {
        Unknown, Male, Female
    }

    public enum AdMetadataEducationLevelType {
        Unknown, GradeSchool, SomeHighSchool, HighSchool, SomeCollege, AssociateDegree, BachelorDegree, GraduateDegree
    }
}
