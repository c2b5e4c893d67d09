namespace Dalritor.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Dalritor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static global::System.Drawing.Bitmap accept_button {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("accept_button", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap administrator {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("administrator", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap administrator_gray {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("administrator_gray", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap application_link {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("application_link", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap bank {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("bank", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap building {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("building", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap cancel {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cancel", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap chart_bar {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("chart_bar", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap coins_add {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("coins_add", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap default_address {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("default_address", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap delete {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("delete", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap gender_female {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("gender_female", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap gender_male {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("gender_male", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap group {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("group", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap pencil {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("pencil", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap plus {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("plus", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap sms {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("sms", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap table_money {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("table_money", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap text_list_bullets {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("text_list_bullets", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap tick {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("tick", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap user {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("user", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap user_gray {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("user_gray", resourceCulture); }
        }
        
        internal static string brace_category_none {
            get { return ResourceManager.GetString("brace_category_none", resourceCulture); }
        }
        
        internal static string brace_category_1 {
            get { return ResourceManager.GetString("brace_category_1", resourceCulture); }
        }
        
        internal static string brace_category_2 {
            get { return ResourceManager.GetString("brace_category_2", resourceCulture); }
        }
        
        internal static string brace_category_3 {
            get { return ResourceManager.GetString("brace_category_3", resourceCulture); }
        }
        
        internal static string brace_category_4 {
            get { return ResourceManager.GetString("brace_category_4", resourceCulture); }
        }
        
        internal static string brace_category_5 {
            get { return ResourceManager.GetString("brace_category_5", resourceCulture); }
        }
        
        internal static string brace_category_6 {
            get { return ResourceManager.GetString("brace_category_6", resourceCulture); }
        }
        
        internal static string brace_category_7 {
            get { return ResourceManager.GetString("brace_category_7", resourceCulture); }
        }
        
        internal static string brace_category_8 {
            get { return ResourceManager.GetString("brace_category_8", resourceCulture); }
        }
        
        internal static string brace_category_9 {
            get { return ResourceManager.GetString("brace_category_9", resourceCulture); }
        }
        
        internal static string lang_confirm {
            get { return ResourceManager.GetString("lang_confirm", resourceCulture); }
        }
        
        internal static string lang_confirm_remove_appointment_reservation {
            get { return ResourceManager.GetString("lang_confirm_remove_appointment_reservation", resourceCulture); }
        }
        
        internal static string lang_confirm_remove_patient_from_list {
            get { return ResourceManager.GetString("lang_confirm_remove_patient_from_list", resourceCulture); }
        }
        
        internal static string lang_confirm_remove_patient_from_list_plural {
            get { return ResourceManager.GetString("lang_confirm_remove_patient_from_list_plural", resourceCulture); }
        }
        
        internal static string lang_procedure_bridges {
            get { return ResourceManager.GetString("lang_procedure_bridges", resourceCulture); }
        }
        
        internal static string lang_procedure_category_delete {
            get { return ResourceManager.GetString("lang_procedure_category_delete", resourceCulture); }
        }
        
        internal static string lang_procedure_category_delete_confirm {
            get { return ResourceManager.GetString("lang_procedure_category_delete_confirm", resourceCulture); }
        }
        
        internal static string lang_procedure_consultation {
            get { return ResourceManager.GetString("lang_procedure_consultation", resourceCulture); }
        }
        
        internal static string lang_procedure_crowns {
            get { return ResourceManager.GetString("lang_procedure_crowns", resourceCulture); }
        }
        
        internal static string lang_procedure_endodontics {
            get { return ResourceManager.GetString("lang_procedure_endodontics", resourceCulture); }
        }
        
        internal static string lang_procedure_esthetics {
            get { return ResourceManager.GetString("lang_procedure_esthetics", resourceCulture); }
        }
        
        internal static string lang_procedure_implantology {
            get { return ResourceManager.GetString("lang_procedure_implantology", resourceCulture); }
        }
        
        internal static string lang_procedure_list {
            get { return ResourceManager.GetString("lang_procedure_list", resourceCulture); }
        }
        
        internal static string lang_procedure_list_activate {
            get { return ResourceManager.GetString("lang_procedure_list_activate", resourceCulture); }
        }
        
        internal static string lang_procedure_list_active {
            get { return ResourceManager.GetString("lang_procedure_list_active", resourceCulture); }
        }
        
        internal static string lang_procedure_list_delete {
            get { return ResourceManager.GetString("lang_procedure_list_delete", resourceCulture); }
        }
        
        internal static string lang_procedure_list_delete_confirm {
            get { return ResourceManager.GetString("lang_procedure_list_delete_confirm", resourceCulture); }
        }
        
        internal static string lang_procedure_none {
            get { return ResourceManager.GetString("lang_procedure_none", resourceCulture); }
        }
        
        internal static string lang_procedure_orthodontics {
            get { return ResourceManager.GetString("lang_procedure_orthodontics", resourceCulture); }
        }
        
        internal static string lang_procedure_pedodontics {
            get { return ResourceManager.GetString("lang_procedure_pedodontics", resourceCulture); }
        }
        
        internal static string lang_procedure_prosthesis {
            get { return ResourceManager.GetString("lang_procedure_prosthesis", resourceCulture); }
        }
        
        internal static string lang_procedure_radiography {
            get { return ResourceManager.GetString("lang_procedure_radiography", resourceCulture); }
        }
        
        internal static string lang_procedure_restoration {
            get { return ResourceManager.GetString("lang_procedure_restoration", resourceCulture); }
        }
        
        internal static string lang_procedure_surgery {
            get { return ResourceManager.GetString("lang_procedure_surgery", resourceCulture); }
        }
        
        internal static string lang_procedures {
            get { return ResourceManager.GetString("lang_procedures", resourceCulture); }
        }
        
        internal static string lang_select_day_to_print {
            get { return ResourceManager.GetString("lang_select_day_to_print", resourceCulture); }
        }
        
        internal static string lang_sms_character_plural {
            get { return ResourceManager.GetString("lang_sms_character_plural", resourceCulture); }
        }
        
        internal static string lang_sms_character_singular {
            get { return ResourceManager.GetString("lang_sms_character_singular", resourceCulture); }
        }
        
        internal static string lang_sms_message_plural {
            get { return ResourceManager.GetString("lang_sms_message_plural", resourceCulture); }
        }
        
        internal static string lang_sms_message_singular {
            get { return ResourceManager.GetString("lang_sms_message_singular", resourceCulture); }
        }
        
        internal static string ortho {
            get { return ResourceManager.GetString("ortho", resourceCulture); }
        }
        
        internal static string ortho_confirm_no_technical_cost {
            get { return ResourceManager.GetString("ortho_confirm_no_technical_cost", resourceCulture); }
        }
        
        internal static string ortho_no_brace_category_selected {
            get { return ResourceManager.GetString("ortho_no_brace_category_selected", resourceCulture); }
        }
    }
}
