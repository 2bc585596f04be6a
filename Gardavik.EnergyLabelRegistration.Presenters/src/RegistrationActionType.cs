/*
 * Enumerates registration actions, linking each member through its Display attribute to a
 * Properties.Resources entry that supplies its display name.
 */
using System.ComponentModel.DataAnnotations;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    public enum RegistrationActionType
    {
        /// <summary>
        /// Because the Name is given with nameof, renaming the resource property breaks
        /// compilation. ResourceType makes the attribute look the name up on Resources.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.RegisterEnergyLabel),
            ResourceType = typeof(Properties.Resources))]
        RegisterEnergyLabel,

        [Display(Name = nameof(Properties.Resources.RegisterTailoredAdvice),
            ResourceType = typeof(Properties.Resources))]
        RegisterTailoredAdvice,

        [Display(Name = nameof(Properties.Resources.ExpandEnergyLabel),
            ResourceType = typeof(Properties.Resources))]
        ExpandEnergyLabel,

        [Display(Name = nameof(Properties.Resources.ReplaceEnergyLabel),
            ResourceType = typeof(Properties.Resources))]
        ReplaceEnergyLabel,

        [Display(Name = nameof(Properties.Resources.RelabelEnergyLabel),
            ResourceType = typeof(Properties.Resources))]
        RelabelEnergyLabel,

        /// <summary>
        /// Members get the default values 0 to 5 in declaration order, so inserting a member
        /// earlier shifts the numbers of every later one.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.RetrievePdfFiles),
            ResourceType = typeof(Properties.Resources))]
        RetrievePdfFiles
    }
}
