/*
 * Maps each TrainingsitemTyp member to a fixed loca key with an explicit switch. The key therefore
 * does not follow the enum member's name.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Enums;

    public class TrainingsItemTypToLocaVar : BaseLocaVar<TrainingsitemTyp>
    {
        public TrainingsItemTypToLocaVar(TrainingsitemTyp value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            switch (this.value)
            {
                case TrainingsitemTyp.Standardtraining:
                    return this.GetLocaInternal("_TRAININGSITEM_TYP_STANDARDTRAINING_");

                case TrainingsitemTyp.Formationstraining:
                    return this.GetLocaInternal("_TRAININGSITEM_TYP_FORMATIONSTRAINING_");

                case TrainingsitemTyp.Faehigkeitstraining:
                    return this.GetLocaInternal("_TRAININGSITEM_TYP_FAEHIGKEITSTRAINING_");

                case TrainingsitemTyp.Konditionstraining:
                    return this.GetLocaInternal("_TRAININGSITEM_TYP_KONDITIONSTRAINING_");

                case TrainingsitemTyp.Erholung:
                    return this.GetLocaInternal("_TRAININGSITEM_TYP_ERHOLUNG_");
            }

            // Any type not covered by a case, including an undefined cast value, yields the
            // literal "Missing Loca".
            return "Missing Loca";
        }
    }
}
