// Brukerinnstillinger for TORTAZO: kolonnetitler, rekkefølge og synlighet i tabellene, og nummereringen.
namespace TORTAZO.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// A single synchronized instance is shared by all callers. Every reader sees the same
        /// values, and Save writes everything for the current user.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Lagrer alle verdiene, også de som står på standardverdien (Mono lagrer dem ellers tomme).</summary>
        public override void Save()
        {
            // Reading a setting and writing it back through the indexer marks it as set, even when
            // it still holds its default. That is why base.Save then serializes it. This loop has
            // to run before base.Save.
            foreach (global::System.Configuration.SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        /// <summary>
        /// Tortazo table settings come in triples: header text, Seq and Visible, for 17 columns
        /// with default Seq 0 to 16, each distinct. Every indexer key must equal its property name
        /// exactly. Renaming a property makes values stored under the old name unreachable.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TortazoBlockName")]
        public string TortazoTortazoBlockName
        {
            get { return ((string)(this["TortazoTortazoBlockName"])); }
            set { this["TortazoTortazoBlockName"] = value; }
        }

        /// <summary>
        /// DefaultSettingValue is text converted to the property type, so "0" becomes int 0. The
        /// unboxing cast relies on that conversion.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TortazoTortazoBlockNameSeq
        {
            get { return ((int)(this["TortazoTortazoBlockNameSeq"])); }
            set { this["TortazoTortazoBlockNameSeq"] = value; }
        }

        /// <summary>
        /// "True" converts to bool true, so every column is visible until the user hides it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoTortazoBlockNameVisible
        {
            get { return ((bool)(this["TortazoTortazoBlockNameVisible"])); }
            set { this["TortazoTortazoBlockNameVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kapittel")]
        public string TortazoKapittel
        {
            get { return ((string)(this["TortazoKapittel"])); }
            set { this["TortazoKapittel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int TortazoKapittelSeq
        {
            get { return ((int)(this["TortazoKapittelSeq"])); }
            set { this["TortazoKapittelSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoKapittelVisible
        {
            get { return ((bool)(this["TortazoKapittelVisible"])); }
            set { this["TortazoKapittelVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NS_Kode")]
        public string TortazoNS_Kode
        {
            get { return ((string)(this["TortazoNS_Kode"])); }
            set { this["TortazoNS_Kode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TortazoNS_KodeSeq
        {
            get { return ((int)(this["TortazoNS_KodeSeq"])); }
            set { this["TortazoNS_KodeSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoNS_KodeVisible
        {
            get { return ((bool)(this["TortazoNS_KodeVisible"])); }
            set { this["TortazoNS_KodeVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tilleggskode")]
        public string TortazoTilleggskode
        {
            get { return ((string)(this["TortazoTilleggskode"])); }
            set { this["TortazoTilleggskode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int TortazoTilleggskodeSeq
        {
            get { return ((int)(this["TortazoTilleggskodeSeq"])); }
            set { this["TortazoTilleggskodeSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoTilleggskodeVisible
        {
            get { return ((bool)(this["TortazoTilleggskodeVisible"])); }
            set { this["TortazoTilleggskodeVisible"] = value; }
        }

        /// <summary>
        /// This default header equals the default of Sequence_TortazoField. The two are separate
        /// settings, and changing one does not change the other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Id-Nummer")]
        public string TortazoId_Nummer
        {
            get { return ((string)(this["TortazoId_Nummer"])); }
            set { this["TortazoId_Nummer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int TortazoId_NummerSeq
        {
            get { return ((int)(this["TortazoId_NummerSeq"])); }
            set { this["TortazoId_NummerSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoId_NummerVisible
        {
            get { return ((bool)(this["TortazoId_NummerVisible"])); }
            set { this["TortazoId_NummerVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kurs-Id")]
        public string TortazoKurs_Id
        {
            get { return ((string)(this["TortazoKurs_Id"])); }
            set { this["TortazoKurs_Id"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int TortazoKurs_IdSeq
        {
            get { return ((int)(this["TortazoKurs_IdSeq"])); }
            set { this["TortazoKurs_IdSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoKurs_IdVisible
        {
            get { return ((bool)(this["TortazoKurs_IdVisible"])); }
            set { this["TortazoKurs_IdVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alt_Rom")]
        public string TortazoAlt_Rom
        {
            get { return ((string)(this["TortazoAlt_Rom"])); }
            set { this["TortazoAlt_Rom"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int TortazoAlt_RomSeq
        {
            get { return ((int)(this["TortazoAlt_RomSeq"])); }
            set { this["TortazoAlt_RomSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoAlt_RomVisible
        {
            get { return ((bool)(this["TortazoAlt_RomVisible"])); }
            set { this["TortazoAlt_RomVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Div")]
        public string TortazoDiv
        {
            get { return ((string)(this["TortazoDiv"])); }
            set { this["TortazoDiv"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int TortazoDivSeq
        {
            get { return ((int)(this["TortazoDivSeq"])); }
            set { this["TortazoDivSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoDivVisible
        {
            get { return ((bool)(this["TortazoDivVisible"])); }
            set { this["TortazoDivVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Produkt_Navn")]
        public string TortazoProdukt_Navn
        {
            get { return ((string)(this["TortazoProdukt_Navn"])); }
            set { this["TortazoProdukt_Navn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int TortazoProdukt_NavnSeq
        {
            get { return ((int)(this["TortazoProdukt_NavnSeq"])); }
            set { this["TortazoProdukt_NavnSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoProdukt_NavnVisible
        {
            get { return ((bool)(this["TortazoProdukt_NavnVisible"])); }
            set { this["TortazoProdukt_NavnVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rom")]
        public string TortazoRom
        {
            get { return ((string)(this["TortazoRom"])); }
            set { this["TortazoRom"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9")]
        public int TortazoRomSeq
        {
            get { return ((int)(this["TortazoRomSeq"])); }
            set { this["TortazoRomSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoRomVisible
        {
            get { return ((bool)(this["TortazoRomVisible"])); }
            set { this["TortazoRomVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("El_Nummer")]
        public string TortazoEl_Nummer
        {
            get { return ((string)(this["TortazoEl_Nummer"])); }
            set { this["TortazoEl_Nummer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int TortazoEl_NummerSeq
        {
            get { return ((int)(this["TortazoEl_NummerSeq"])); }
            set { this["TortazoEl_NummerSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoEl_NummerVisible
        {
            get { return ((bool)(this["TortazoEl_NummerVisible"])); }
            set { this["TortazoEl_NummerVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Pris")]
        public string TortazoPris
        {
            get { return ((string)(this["TortazoPris"])); }
            set { this["TortazoPris"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("11")]
        public int TortazoPrisSeq
        {
            get { return ((int)(this["TortazoPrisSeq"])); }
            set { this["TortazoPrisSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoPrisVisible
        {
            get { return ((bool)(this["TortazoPrisVisible"])); }
            set { this["TortazoPrisVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Mont_Pris")]
        public string TortazoMont_Pris
        {
            get { return ((string)(this["TortazoMont_Pris"])); }
            set { this["TortazoMont_Pris"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int TortazoMont_PrisSeq
        {
            get { return ((int)(this["TortazoMont_PrisSeq"])); }
            set { this["TortazoMont_PrisSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoMont_PrisVisible
        {
            get { return ((bool)(this["TortazoMont_PrisVisible"])); }
            set { this["TortazoMont_PrisVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lengde")]
        public string TortazoLengde
        {
            get { return ((string)(this["TortazoLengde"])); }
            set { this["TortazoLengde"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("13")]
        public int TortazoLengdeSeq
        {
            get { return ((int)(this["TortazoLengdeSeq"])); }
            set { this["TortazoLengdeSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoLengdeVisible
        {
            get { return ((bool)(this["TortazoLengdeVisible"])); }
            set { this["TortazoLengdeVisible"] = value; }
        }

        /// <summary>
        /// The key stays PosZ while the header defaults to "Høyde". Headers are free text for the
        /// user, but keys are fixed.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Høyde")]
        public string TortazoPosZ
        {
            get { return ((string)(this["TortazoPosZ"])); }
            set { this["TortazoPosZ"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("14")]
        public int TortazoPosZSeq
        {
            get { return ((int)(this["TortazoPosZSeq"])); }
            set { this["TortazoPosZSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoPosZVisible
        {
            get { return ((bool)(this["TortazoPosZVisible"])); }
            set { this["TortazoPosZVisible"] = value; }
        }

        /// <summary>
        /// The two hyperlink columns take the last positions, 15 and 16, by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HyperlinkDescription")]
        public string TortazoHyperlinkDesc
        {
            get { return ((string)(this["TortazoHyperlinkDesc"])); }
            set { this["TortazoHyperlinkDesc"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int TortazoHyperlinkDescSeq
        {
            get { return ((int)(this["TortazoHyperlinkDescSeq"])); }
            set { this["TortazoHyperlinkDescSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoHyperlinkDescVisible
        {
            get { return ((bool)(this["TortazoHyperlinkDescVisible"])); }
            set { this["TortazoHyperlinkDescVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HyperlinkAddress")]
        public string TortazoHyperlinkAddress
        {
            get { return ((string)(this["TortazoHyperlinkAddress"])); }
            set { this["TortazoHyperlinkAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public int TortazoHyperlinkAddressSeq
        {
            get { return ((int)(this["TortazoHyperlinkAddressSeq"])); }
            set { this["TortazoHyperlinkAddressSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TortazoHyperlinkAddressVisible
        {
            get { return ((bool)(this["TortazoHyperlinkAddressVisible"])); }
            set { this["TortazoHyperlinkAddressVisible"] = value; }
        }

        /// <summary>
        /// Line table settings, 21 columns with default Seq 0 to 20, in the same order as
        /// PopulateColumns and SaveColumns in LineObjectsControl. After the user reorders columns,
        /// each Seq holds the grid DisplayIndex saved at the last OK.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Name")]
        public string LineBlockName
        {
            get { return ((string)(this["LineBlockName"])); }
            set { this["LineBlockName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LineBlockNameSeq
        {
            get { return ((int)(this["LineBlockNameSeq"])); }
            set { this["LineBlockNameSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineBlockNameVisible
        {
            get { return ((bool)(this["LineBlockNameVisible"])); }
            set { this["LineBlockNameVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fordelingsnr./navn")]
        public string LineFord
        {
            get { return ((string)(this["LineFord"])); }
            set { this["LineFord"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int LineFordSeq
        {
            get { return ((int)(this["LineFordSeq"])); }
            set { this["LineFordSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineFordVisible
        {
            get { return ((bool)(this["LineFordVisible"])); }
            set { this["LineFordVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kursnr.")]
        public string LineKurs
        {
            get { return ((string)(this["LineKurs"])); }
            set { this["LineKurs"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int LineKursSeq
        {
            get { return ((int)(this["LineKursSeq"])); }
            set { this["LineKursSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineKursVisible
        {
            get { return ((bool)(this["LineKursVisible"])); }
            set { this["LineKursVisible"] = value; }
        }

        /// <summary>
        /// The default header strings here and for LineKont are used exactly as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sikr. DALLELIO.")]
        public string LineSikr
        {
            get { return ((string)(this["LineSikr"])); }
            set { this["LineSikr"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int LineSikrSeq
        {
            get { return ((int)(this["LineSikrSeq"])); }
            set { this["LineSikrSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineSikrVisible
        {
            get { return ((bool)(this["LineSikrVisible"])); }
            set { this["LineSikrVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SikrType")]
        public string LineSikrType
        {
            get { return ((string)(this["LineSikrType"])); }
            set { this["LineSikrType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int LineSikrTypeSeq
        {
            get { return ((int)(this["LineSikrTypeSeq"])); }
            set { this["LineSikrTypeSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineSikrTypeVisible
        {
            get { return ((bool)(this["LineSikrTypeVisible"])); }
            set { this["LineSikrTypeVisible"] = value; }
        }

        /// <summary>
        /// LineTyp and LineTyp1 share the default header "Faser og effekt". Two columns can
        /// therefore show the same title; they are kept apart only by their keys.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Faser og effekt")]
        public string LineTyp
        {
            get { return ((string)(this["LineTyp"])); }
            set { this["LineTyp"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int LineTypSeq
        {
            get { return ((int)(this["LineTypSeq"])); }
            set { this["LineTypSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineTypVisible
        {
            get { return ((bool)(this["LineTypVisible"])); }
            set { this["LineTypVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SikrFaser")]
        public string LineSikrFaser
        {
            get { return ((string)(this["LineSikrFaser"])); }
            set { this["LineSikrFaser"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int LineSikrFaserSeq
        {
            get { return ((int)(this["LineSikrFaserSeq"])); }
            set { this["LineSikrFaserSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineSikrFaserVisible
        {
            get { return ((bool)(this["LineSikrFaserVisible"])); }
            set { this["LineSikrFaserVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SikrAmp")]
        public string LineSikrAmp
        {
            get { return ((string)(this["LineSikrAmp"])); }
            set { this["LineSikrAmp"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int LineSikrAmpSeq
        {
            get { return ((int)(this["LineSikrAmpSeq"])); }
            set { this["LineSikrAmpSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineSikrAmpVisible
        {
            get { return ((bool)(this["LineSikrAmpVisible"])); }
            set { this["LineSikrAmpVisible"] = value; }
        }

        /// <summary>
        /// Seq 3 to 12 cover the Sikr and Kont columns. Clicks on the eight Sikr and Kont value
        /// columns in that range open KontForm.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kont. WF2.")]
        public string LineKont
        {
            get { return ((string)(this["LineKont"])); }
            set { this["LineKont"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int LineKontSeq
        {
            get { return ((int)(this["LineKontSeq"])); }
            set { this["LineKontSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineKontVisible
        {
            get { return ((bool)(this["LineKontVisible"])); }
            set { this["LineKontVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("KontType")]
        public string LineKontType
        {
            get { return ((string)(this["LineKontType"])); }
            set { this["LineKontType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9")]
        public int LineKontTypeSeq
        {
            get { return ((int)(this["LineKontTypeSeq"])); }
            set { this["LineKontTypeSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineKontTypeVisible
        {
            get { return ((bool)(this["LineKontTypeVisible"])); }
            set { this["LineKontTypeVisible"] = value; }
        }

        /// <summary>
        /// The same default title as LineTyp, for the second of the two columns.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Faser og effekt")]
        public string LineTyp1
        {
            get { return ((string)(this["LineTyp1"])); }
            set { this["LineTyp1"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int LineTyp1Seq
        {
            get { return ((int)(this["LineTyp1Seq"])); }
            set { this["LineTyp1Seq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineTyp1Visible
        {
            get { return ((bool)(this["LineTyp1Visible"])); }
            set { this["LineTyp1Visible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("KontFaser")]
        public string LineKontFaser
        {
            get { return ((string)(this["LineKontFaser"])); }
            set { this["LineKontFaser"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("11")]
        public int LineKontFaserSeq
        {
            get { return ((int)(this["LineKontFaserSeq"])); }
            set { this["LineKontFaserSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineKontFaserVisible
        {
            get { return ((bool)(this["LineKontFaserVisible"])); }
            set { this["LineKontFaserVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("KontAmp")]
        public string LineKontAmp
        {
            get { return ((string)(this["LineKontAmp"])); }
            set { this["LineKontAmp"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int LineKontAmpSeq
        {
            get { return ((int)(this["LineKontAmpSeq"])); }
            set { this["LineKontAmpSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineKontAmpVisible
        {
            get { return ((bool)(this["LineKontAmpVisible"])); }
            set { this["LineKontAmpVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kabeltype")]
        public string LineKabel
        {
            get { return ((string)(this["LineKabel"])); }
            set { this["LineKabel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("13")]
        public int LineKabelSeq
        {
            get { return ((int)(this["LineKabelSeq"])); }
            set { this["LineKabelSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineKabelVisible
        {
            get { return ((bool)(this["LineKabelVisible"])); }
            set { this["LineKabelVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kabelnr.")]
        public string LineKabnr
        {
            get { return ((string)(this["LineKabnr"])); }
            set { this["LineKabnr"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("14")]
        public int LineKabnrSeq
        {
            get { return ((int)(this["LineKabnrSeq"])); }
            set { this["LineKabnrSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineKabnrVisible
        {
            get { return ((bool)(this["LineKabnrVisible"])); }
            set { this["LineKabnrVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Adresse")]
        public string LineAdr1
        {
            get { return ((string)(this["LineAdr1"])); }
            set { this["LineAdr1"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int LineAdr1Seq
        {
            get { return ((int)(this["LineAdr1Seq"])); }
            set { this["LineAdr1Seq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineAdr1Visible
        {
            get { return ((bool)(this["LineAdr1Visible"])); }
            set { this["LineAdr1Visible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Last (kW)")]
        public string LineLast
        {
            get { return ((string)(this["LineLast"])); }
            set { this["LineLast"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public int LineLastSeq
        {
            get { return ((int)(this["LineLastSeq"])); }
            set { this["LineLastSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineLastVisible
        {
            get { return ((bool)(this["LineLastVisible"])); }
            set { this["LineLastVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Merknad")]
        public string LineMrk1
        {
            get { return ((string)(this["LineMrk1"])); }
            set { this["LineMrk1"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("17")]
        public int LineMrk1Seq
        {
            get { return ((int)(this["LineMrk1Seq"])); }
            set { this["LineMrk1Seq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineMrk1Visible
        {
            get { return ((bool)(this["LineMrk1Visible"])); }
            set { this["LineMrk1Visible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rekkeklemmelistnr.")]
        public string LineRklist
        {
            get { return ((string)(this["LineRklist"])); }
            set { this["LineRklist"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("18")]
        public int LineRklistSeq
        {
            get { return ((int)(this["LineRklistSeq"])); }
            set { this["LineRklistSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineRklistVisible
        {
            get { return ((bool)(this["LineRklistVisible"])); }
            set { this["LineRklistVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rekkeklemmenr.")]
        public string LineRklemme
        {
            get { return ((string)(this["LineRklemme"])); }
            set { this["LineRklemme"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("19")]
        public int LineRklemmeSeq
        {
            get { return ((int)(this["LineRklemmeSeq"])); }
            set { this["LineRklemmeSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineRklemmeVisible
        {
            get { return ((bool)(this["LineRklemmeVisible"])); }
            set { this["LineRklemmeVisible"] = value; }
        }

        /// <summary>
        /// The largest default Seq, 20, is the last of the 21 Line columns.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Forlegningsmåte")]
        public string LineForlegn
        {
            get { return ((string)(this["LineForlegn"])); }
            set { this["LineForlegn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int LineForlegnSeq
        {
            get { return ((int)(this["LineForlegnSeq"])); }
            set { this["LineForlegnSeq"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LineForlegnVisible
        {
            get { return ((bool)(this["LineForlegnVisible"])); }
            set { this["LineForlegnVisible"] = value; }
        }

        /// <summary>
        /// Numbering settings are not tied to any column. The defaults are a start of 1 and a step
        /// of 1.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Sequence_StartNo
        {
            get { return ((int)(this["Sequence_StartNo"])); }
            set { this["Sequence_StartNo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Sequence_Step
        {
            get { return ((int)(this["Sequence_Step"])); }
            set { this["Sequence_Step"] = value; }
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Sequence_ShowStep
        {
            get { return ((bool)(this["Sequence_ShowStep"])); }
            set { this["Sequence_ShowStep"] = value; }
        }

        /// <summary>
        /// Stored as a string, so a separator may be longer than one character.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-")]
        public string Sequence_StepSeparator
        {
            get { return ((string)(this["Sequence_StepSeparator"])); }
            set { this["Sequence_StepSeparator"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Sequence_Leader
        {
            get { return ((int)(this["Sequence_Leader"])); }
            set { this["Sequence_Leader"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Sequence_Prefix
        {
            get { return ((string)(this["Sequence_Prefix"])); }
            set { this["Sequence_Prefix"] = value; }
        }

        /// <summary>
        /// The key is spelled "Sufix" and has to be read with that exact spelling.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Sequence_Sufix
        {
            get { return ((string)(this["Sequence_Sufix"])); }
            set { this["Sequence_Sufix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Sequence_EnLinje
        {
            get { return ((bool)(this["Sequence_EnLinje"])); }
            set { this["Sequence_EnLinje"] = value; }
        }

        /// <summary>
        /// Default "Kurs". Stored independently of the Line column headers.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kurs")]
        public string Sequence_EnLinjeField
        {
            get { return ((string)(this["Sequence_EnLinjeField"])); }
            set { this["Sequence_EnLinjeField"] = value; }
        }

        /// <summary>
        /// Default "Id-Nummer", which equals the default TortazoId_Nummer header. Renaming that
        /// header does not update this value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Id-Nummer")]
        public string Sequence_TortazoField
        {
            get { return ((string)(this["Sequence_TortazoField"])); }
            set { this["Sequence_TortazoField"] = value; }
        }
    }
}
