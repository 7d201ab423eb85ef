namespace ElbeNex.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new BlankImageResources();
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static System.Drawing.Bitmap APC_CheckOff => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177752), resourceCulture);

        internal static System.Drawing.Bitmap APC_CheckOn => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177780), resourceCulture);

        internal static System.Drawing.Bitmap arrowDown => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177806), resourceCulture);

        internal static System.Drawing.Bitmap arrowUp => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177828), resourceCulture);

        internal static System.Drawing.Bitmap arrowUp_copy => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177846), resourceCulture);

        internal static System.Drawing.Bitmap article_icon => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177874), resourceCulture);

        internal static System.Drawing.Bitmap back => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177902), resourceCulture);

        internal static System.Drawing.Bitmap back_green => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177914), resourceCulture);

        internal static System.Drawing.Bitmap back_red => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177938), resourceCulture);

        internal static System.Drawing.Bitmap back1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177958), resourceCulture);

        internal static System.Drawing.Bitmap BigBlind1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177972), resourceCulture);

        internal static System.Drawing.Bitmap black_chip => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(177994), resourceCulture);

        internal static System.Drawing.Bitmap black_chip1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178018), resourceCulture);

        internal static System.Drawing.Bitmap black_chip11 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178044), resourceCulture);

        internal static System.Drawing.Bitmap black_chip12 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178072), resourceCulture);

        internal static System.Drawing.Bitmap blue_arrow_down => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178100), resourceCulture);

        internal static System.Drawing.Bitmap blue_arrow_up => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178134), resourceCulture);

        internal static System.Drawing.Bitmap button_normal => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178164), resourceCulture);

        internal static System.Drawing.Bitmap button_normal_big => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178194), resourceCulture);

        internal static System.Drawing.Bitmap button_normal_small => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178232), resourceCulture);

        internal static System.Drawing.Bitmap button_normal_vert => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178274), resourceCulture);

        internal static System.Drawing.Bitmap button_press => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178314), resourceCulture);

        internal static System.Drawing.Bitmap button_select => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178342), resourceCulture);

        internal static System.Drawing.Bitmap button_select_big => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178372), resourceCulture);

        internal static System.Drawing.Bitmap button_select_small => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178410), resourceCulture);

        internal static System.Drawing.Bitmap button_select_ver => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178452), resourceCulture);

        internal static System.Drawing.Bitmap calendar_icon => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178490), resourceCulture);

        internal static System.Drawing.Bitmap calendar_icon1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178520), resourceCulture);

        internal static System.Drawing.Bitmap Cards31 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178552), resourceCulture);

        internal static System.Drawing.Bitmap checkMark_red => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178570), resourceCulture);

        internal static System.Drawing.Bitmap Circle_Blue => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178600), resourceCulture);

        internal static System.Drawing.Bitmap Circle_Blue1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178626), resourceCulture);

        internal static System.Drawing.Bitmap clean => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178654), resourceCulture);

        internal static System.Drawing.Bitmap clean1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178668), resourceCulture);

        internal static System.Drawing.Bitmap copy => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178684), resourceCulture);

        internal static System.Drawing.Bitmap down_arrow => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178696), resourceCulture);

        internal static System.Drawing.Bitmap drop => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178720), resourceCulture);

        internal static System.Drawing.Bitmap export_small => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178732), resourceCulture);

        internal static System.Drawing.Bitmap f1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178760), resourceCulture);

        internal static System.Drawing.Bitmap f11 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178768), resourceCulture);

        internal static System.Drawing.Bitmap f2 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178778), resourceCulture);

        internal static System.Drawing.Bitmap f3 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178786), resourceCulture);

        internal static System.Drawing.Bitmap f4 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178794), resourceCulture);

        internal static System.Drawing.Bitmap f41 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178802), resourceCulture);

        internal static System.Drawing.Bitmap f5 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178812), resourceCulture);

        internal static System.Drawing.Bitmap flashplayer100x10zz0 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178820), resourceCulture);

        internal static System.Drawing.Bitmap fullScreen => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178864), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_a_minus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178888), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_a_plus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(178948), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_a_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179006), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_b_minus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179054), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_b_plus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179114), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_b_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179172), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_c_minus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179220), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_c_plus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179280), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_c_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179338), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_d_minus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179386), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_d_plus_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179446), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_d_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179504), resourceCulture);

        internal static System.Drawing.Bitmap grade_circled_f_pt_res => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179552), resourceCulture);

        internal static System.Drawing.Bitmap gridHeader => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179600), resourceCulture);

        internal static System.Drawing.Bitmap icon_waterDroplet => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179624), resourceCulture);

        internal static System.Drawing.Bitmap info => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179662), resourceCulture);

        internal static System.Drawing.Bitmap info_small => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179674), resourceCulture);

        internal static System.Drawing.Bitmap LB_Trainer_11 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179698), resourceCulture);

        internal static System.Drawing.Bitmap LBCheckbox_checked => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179728), resourceCulture);

        internal static System.Drawing.Bitmap LBCheckbox_unchecked => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179768), resourceCulture);

        internal static System.Drawing.Bitmap ZALVOTRA_LOGO_3_copy => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179812), resourceCulture);

        internal static System.Drawing.Bitmap leak4 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179862), resourceCulture);

        internal static System.Drawing.Bitmap left_arrow => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179876), resourceCulture);

        internal static System.Drawing.Bitmap left_black => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179900), resourceCulture);

        internal static System.Drawing.Bitmap line_sep => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179924), resourceCulture);

        internal static System.Drawing.Bitmap line_sep_trans => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179944), resourceCulture);

        internal static System.Drawing.Bitmap loader => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179976), resourceCulture);

        internal static System.Drawing.Bitmap logo => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(179992), resourceCulture);

        internal static System.Drawing.Bitmap logo_small => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180004), resourceCulture);

        internal static System.Drawing.Bitmap logo_small1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180028), resourceCulture);

        internal static System.Drawing.Bitmap main_auto_update_icon_copy => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180054), resourceCulture);

        internal static System.Drawing.Bitmap modulesTitle => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180110), resourceCulture);

        internal static System.Drawing.Bitmap normalScreen => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180138), resourceCulture);

        internal static System.Drawing.Bitmap overCompTitle => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180166), resourceCulture);

        internal static System.Drawing.Bitmap overCompTitle1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180196), resourceCulture);

        internal static System.Drawing.Bitmap pdf_icon => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180228), resourceCulture);

        internal static System.Drawing.Bitmap pdf_icon1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180248), resourceCulture);

        internal static System.Drawing.Bitmap printer => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180270), resourceCulture);

        internal static System.Drawing.Bitmap recycle_bin => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180288), resourceCulture);

        internal static System.Drawing.Bitmap right_arrow => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180314), resourceCulture);

        internal static System.Drawing.Bitmap right_arrow1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180340), resourceCulture);

        internal static System.Drawing.Bitmap right_black => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180368), resourceCulture);

        internal static System.Drawing.Bitmap sep_line_dec => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180394), resourceCulture);

        internal static System.Drawing.Bitmap smallDrop => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180422), resourceCulture);

        internal static System.Drawing.Bitmap Step2_Back => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180444), resourceCulture);

        internal static System.Drawing.Bitmap Step3_Back => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180468), resourceCulture);

        internal static System.Drawing.Bitmap stop_error1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180492), resourceCulture);

        internal static System.Drawing.Bitmap switch_back => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180518), resourceCulture);

        internal static System.Drawing.Bitmap switch_slider => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180544), resourceCulture);

        internal static System.Drawing.Bitmap switch_slider1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180574), resourceCulture);

        internal static System.Drawing.Bitmap table_resized => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180606), resourceCulture);

        internal static System.Drawing.Bitmap table_resized_withoutLogo => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180636), resourceCulture);

        internal static System.Drawing.Bitmap thermFinal => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180690), resourceCulture);

        internal static System.Drawing.Bitmap up_arrow => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180714), resourceCulture);

        internal static System.Drawing.Bitmap update => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180734), resourceCulture);

        internal static System.Drawing.Bitmap video => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180750), resourceCulture);

        internal static System.Drawing.Bitmap video_icon => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180764), resourceCulture);

        internal static System.Drawing.Bitmap video_icon1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180788), resourceCulture);

        internal static System.Drawing.Bitmap videosTitle => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180814), resourceCulture);

        internal static System.Drawing.Bitmap water_drop => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180840), resourceCulture);

        internal static System.Drawing.Bitmap water_drop__2_ => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180864), resourceCulture);

        internal static System.Drawing.Bitmap water_drop_small2 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180896), resourceCulture);

        internal static System.Drawing.Bitmap water_drop_small21 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180934), resourceCulture);

        internal static System.Drawing.Bitmap water_drop1 => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(180974), resourceCulture);

        internal static System.Drawing.Bitmap water_droplet => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(181000), resourceCulture);

        internal static System.Drawing.Bitmap water1_drop_small => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(181030), resourceCulture);

        internal static System.Drawing.Bitmap zoomIn => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(181068), resourceCulture);

        internal static System.Drawing.Bitmap zoomOut => (System.Drawing.Bitmap)ResourceManager.GetObject(Localization.Strings.Get(181084), resourceCulture);
    }
}
