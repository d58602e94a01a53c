/*
 * Builds the interface text table for English and Hungarian as soon as an instance is created. The
 * constructor passes the registry handler it receives to a new LabelTrans, then calls
 * addLanguages, which writes every entry into that object through the public lTrans field. Each
 * language block starts with setNative, pairing a language key with the language's own name, and
 * then issues one setValue per text key. Most keys are shaped like control names
 * (…ToolStripMenuItem, lbl…, btn…, label…), and the rest are message and unit keys. Both blocks
 * set the same keys, so a key added to one needs a partner in the other.
 */
using Helper;
using System;
using Helper.Registry;

namespace CurrentTester2
{
    /// <summary>
    /// Its only state is lTrans, and it adds no lookup method of its own, so any reading of the
    /// strings has to go through the LabelTrans it exposes.
    /// </summary>
    class Translations
    {
        /// <summary>
        /// Assigned once in the constructor; addLanguages writes into whatever instance this field
        /// holds at the moment it runs.
        /// </summary>
        public LabelTrans lTrans; 

        /// <summary>
        /// regHandler is handed to LabelTrans unchanged; Translations keeps no reference of its own
        /// to it.
        /// </summary>
        public Translations(IRegistryHandler regHandler)
        {
            // lTrans must be created before addLanguages runs, since every entry below is written
            // into it. Swapping these two lines would throw a NullReferenceException.
            this.lTrans = new LabelTrans(regHandler);
            addLanguages();
        }
        /// <summary>
        /// Public and unguarded, so it can be called again after construction, and each call
        /// repeats exactly the same setNative and setValue calls with the same arguments. Entries
        /// are grouped per language, and inside each language by key family.
        /// </summary>
        public void addLanguages()
        {
            // Opens the English block: the first argument is the language key that every English
            // setValue below repeats, and the second is the language's own name, which for English
            // is the same word.
            this.lTrans.setNative("English", "English");

            // Function menu: the parent item plus one item key per MeasureMode member name
            // (current, signalDevice, battery, generator), so a new mode would need its own key
            // here and in the Hungarian block.
            this.lTrans.setValue("English", "functionToolStripMenuItem", "Function");
            this.lTrans.setValue("English", "currentToolStripMenuItem", "Normal");
            this.lTrans.setValue("English", "batteryToolStripMenuItem", "Battery durability");
            this.lTrans.setValue("English", "signalDeviceToolStripMenuItem", "Inductive CKP/CMP sensor");
            this.lTrans.setValue("English", "generatorToolStripMenuItem", "Alternator");

            this.lTrans.setValue("English", "lblID", "ID");
            this.lTrans.setValue("English", "lblName", "Name");
            this.lTrans.setValue("English", "lblKm", "KM");
            this.lTrans.setValue("English", "lblBatt", "batt");
            // Three rows of resistance bands joined with Environment.NewLine, which yields the
            // platform's line ending; the Hungarian value uses the same bands and joins, so a
            // change to a band belongs in both.
            this.lTrans.setValue("English", "lblRbattInfo", "3-10 mOhm: Ok" + Environment.NewLine + "10-15 mOhm: Passable" + Environment.NewLine + "16+ mOhm: Have to change");

            // Message keys from here on are lower-case phrases, not control names; the key string
            // is the only identifier passed, so renaming one means renaming every use of that
            // exact text.
            this.lTrans.setValue("English", "doyouwanttosaveit", "Do you want to save it?");
            this.lTrans.setValue("English", "unsavedmeasure", "There are unsaved measure");
            this.lTrans.setValue("English", "unplugged", "Device is unplugged");

            // Unit symbol keys, one for each of five pressure units; the symbol values are
            // identical in both languages, and only the _long keys carry translated text.
            this.lTrans.setValue("English", "hpa", "hPa");
            this.lTrans.setValue("English", "inhg", "inHg");
            this.lTrans.setValue("English", "bar", "bar");
            this.lTrans.setValue("English", "psi", "psi");
            this.lTrans.setValue("English", "atm", "atm");

            // Each symbol key has a partner with the suffix _long that holds the full unit name;
            // bar_long has the same value in both languages.
            this.lTrans.setValue("English", "hpa_long", "Hectopascal");
            this.lTrans.setValue("English", "inhg_long", "Inch of Mercury");
            this.lTrans.setValue("English", "bar_long", "Bar");
            this.lTrans.setValue("English", "psi_long", "Pounds per square inch");
            this.lTrans.setValue("English", "atm_long", "Atmosphere [standard]");


            // Partner box: a title key ending in BoxBoxTitle, then labelPB keys split into an
            // owner group and a vehicle group, each opened by its own title key
            // (labelPBOwnerTitle, labelPBBikeTitle).
            this.lTrans.setValue("English", "PartnerBoxBoxTitle", "Owner and motorcycle");
            this.lTrans.setValue("English", "labelPBOwnerTitle", "Owner");
            this.lTrans.setValue("English", "labelPBOwner", "Owner name");
            this.lTrans.setValue("English", "labelPBPhone", "Phone");
            this.lTrans.setValue("English", "labelPBEmail", "E-Mail");
            this.lTrans.setValue("English", "labelPBAddress", "Address");
            this.lTrans.setValue("English", "labelPBBikeTitle", "Motorcycle");
            this.lTrans.setValue("English", "labelPBManufacturer", "Manufacturer");
            this.lTrans.setValue("English", "labelPBModel", "Model");
            this.lTrans.setValue("English", "labelPBYear", "Year of manufacture");
            this.lTrans.setValue("English", "labelPBNumberplate", "Vehicle registration plate");
            this.lTrans.setValue("English", "labelPBFrameno", "Frame number");


            // Company box follows the same title-then-fields pattern with labelC keys, and
            // labelCTitle heads the field list.
            this.lTrans.setValue("English", "CompanyBoxBoxTitle", "Company Data");
            this.lTrans.setValue("English", "labelCTitle", "Contact Information of Service");
            this.lTrans.setValue("English", "labelCCompany", "Company name");
            this.lTrans.setValue("English", "labelCStreet", "Street");
            this.lTrans.setValue("English", "labelCZIP", "Postal Code / ZIP");
            this.lTrans.setValue("English", "labelCCity", "City");
            this.lTrans.setValue("English", "labelCPhone", "Phone");
            this.lTrans.setValue("English", "labelCEmail", "E-Mail");
            this.lTrans.setValue("English", "labelCWeb", "Website");

            // Unit box defines only a title and a prompt; the unit names are separate keys above.
            this.lTrans.setValue("English", "UnitBoxBoxTitle", "Units");
            this.lTrans.setValue("English", "labelUBTitle", "Please select a Unit");


            // About box: labelAAddr1 to labelAAddr5 and labelAEmail hold identical text in both
            // languages, while labelATitle, labelASResources and labelASFonts are worded per
            // language.
            this.lTrans.setValue("English", "labelATitle", "About this software");
            this.lTrans.setValue("English", "labelAAddr1", "Sample Devices Co.");
            this.lTrans.setValue("English", "labelAAddr2", "Example Street 1.");
            this.lTrans.setValue("English", "labelAAddr3", "Sampletown");
            this.lTrans.setValue("English", "labelAAddr4", "0000");
            this.lTrans.setValue("English", "labelAAddr5", "Hungary");
            this.lTrans.setValue("English", "labelAEmail", "support@devices.example");
            this.lTrans.setValue("English", "labelASResources", "Icons by flaticon.com");
            this.lTrans.setValue("English", "labelASFonts", "Fonts by Google and LarsenWork");

            this.lTrans.setValue("English", "Time", "Time");
            this.lTrans.setValue("English", "Pressure", "Pressure");
            // The break inside this value is a bare \n rather than Environment.NewLine as in
            // lblRbattInfo, so it is a single line-feed character on every platform; the Hungarian
            // value breaks the same way.
            this.lTrans.setValue("English", "PrintFail", "Required data missing: \n results, bike data, company data, two dialog images");

            // The key keeps its double t, and the Hungarian entry repeats that spelling; the two
            // entries share a key only while both strings match letter for letter.
            this.lTrans.setValue("English", "canttsetMaster", "Invisible sensor can't set to master");
            // The value begins with a space so that text joined in front of it stays separated;
            // the Hungarian value keeps the same leading space.
            this.lTrans.setValue("English", "fileloaded", " loaded. Press play icon!");
            this.lTrans.setValue("English", "imageStored", "IMAGE has been stored");
            this.lTrans.setValue("English", "takeaphoto", "Take a photo first!");
            // The key itself ends in a colon and the value ends in a space in both languages;
            // "saved" without the colon would be a different key string.
            this.lTrans.setValue("English", "saved:", "Saved: ");
            this.lTrans.setValue("English", "missingpartnerormotorbikedata", "Missing partner / motorbike data");
            this.lTrans.setValue("English", "mastersensorturnoffdisabled", "Master sensor turn off is disabled");

            #region Home
            // Home region: button captions, headings and starting values for the readout labels.
            // btnNuller's caption is the digit 0 in both languages.
            this.lTrans.setValue("English", "btnDump", "Start");
            this.lTrans.setValue("English", "btnHalt", "Stop");
            this.lTrans.setValue("English", "btnSave", "Save");
            this.lTrans.setValue("English", "btnNuller", "0");
            this.lTrans.setValue("English", "btnOpen", "Open");
            // htHeadingL1 to L4 and htHeadingXL1 to XL4 are heading keys; XL1 to XL3 carry the
            // Min, Max and Avg captions, and XL4 a separate heading.
            this.lTrans.setValue("English", "htHeadingL1", "Sesitivity");
            this.lTrans.setValue("English", "htHeadingL2", "Master");
            this.lTrans.setValue("English", "lblSensitivity", "Default");

            this.lTrans.setValue("English", "htHeadingXL1", "Min:");
            this.lTrans.setValue("English", "htHeadingXL2", "Max:");
            this.lTrans.setValue("English", "htHeadingXL3", "Avg:");

            // Twelve readout keys, indices S1 to S4 each with Min, Max and AVG, all seeded with
            // "0" in both languages; a fifth index would need three more keys in each block.
            this.lTrans.setValue("English", "lblS1Min", "0");
            this.lTrans.setValue("English", "lblS2Min", "0");
            this.lTrans.setValue("English", "lblS3Min", "0");
            this.lTrans.setValue("English", "lblS4Min", "0");
            this.lTrans.setValue("English", "lblS1Max", "0");
            this.lTrans.setValue("English", "lblS2Max", "0");
            this.lTrans.setValue("English", "lblS3Max", "0");
            this.lTrans.setValue("English", "lblS4Max", "0");
            this.lTrans.setValue("English", "lblS1AVG", "0");
            this.lTrans.setValue("English", "lblS2AVG", "0");
            this.lTrans.setValue("English", "lblS3AVG", "0");
            this.lTrans.setValue("English", "lblS4AVG", "0");

            this.lTrans.setValue("English", "htHeadingXL4", "Mixture adjustment");
            this.lTrans.setValue("English", "htHeadingL3", "Actual RPM");
            this.lTrans.setValue("English", "htHeadingL4", "Delta RPM");

            this.lTrans.setValue("English", "lblTimeScope", "Time scope:");
            this.lTrans.setValue("English", "lblMode", "Mode:");

            // btnPrint closes the English Home region but sits among the other buttons in the
            // Hungarian one; the key string, not its position, is what each call sets.
            this.lTrans.setValue("English", "btnPrint", "Print");
            
            #endregion

            #region menu
            // Menu region: keys for the top-level menus and their items; every key here also
            // appears in the Hungarian menu region.
            this.lTrans.setValue("English", "fileToolStripMenuItem", "File");
            this.lTrans.setValue("English", "settingsToolStripMenuItem", "Settings");
            this.lTrans.setValue("English", "helpToolStripMenuItem", "Help");
            this.lTrans.setValue("English", "openToolStripMenuItem", "Open");
            // Some menu items share wording with Home buttons (Open, Save, Print) but use separate
            // keys, so each is translated on its own.
            this.lTrans.setValue("English", "saveToolStripMenuItem", "Save results");
            this.lTrans.setValue("English", "saveResultsAsPDFToolStripMenuItem", "Export to PDF file");
            this.lTrans.setValue("English", "printReportToolStripMenuItem", "Print report");

            this.lTrans.setValue("English", "exitToolStripMenuItem", "Exit");
            this.lTrans.setValue("English", "ownerAndBikeToolStripMenuItem", "Owner and Bike");

            this.lTrans.setValue("English", "unitsToolStripMenuItem", "Units");
            this.lTrans.setValue("English", "languageToolStripMenuItem", "Language");

            this.lTrans.setValue("English", "userToolStripMenuItem", "User");
            this.lTrans.setValue("English", "companyDataToolStripMenuItem", "Company Address");

            this.lTrans.setValue("English", "aboutThisSoftwareToolStripMenuItem", "About this software");
            this.lTrans.setValue("English", "aboutTheHardwareToolStripMenuItem", "About the hardware");
            this.lTrans.setValue("English", "partnerDataToolStripMenuItem", "Partner & Vehicle data");
            this.lTrans.setValue("English", "setNullStateToolStripMenuItem", "Set null state");

            this.lTrans.setValue("English", "printToolStripMenuItem", "Print");

            this.lTrans.setValue("English", "aboutUsToolStripMenuItem", "About Us");
            this.lTrans.setValue("English", "manualToolStripMenuItem", "User manual");
            #endregion


            // Opens the Hungarian block with its language key and the language's own name. Another
            // language would need its own setNative followed by one setValue for each key set in
            // the English block.
            this.lTrans.setNative("Hungarian", "Magyar");
            this.lTrans.setValue("Hungarian", "functionToolStripMenuItem", "Funkció");
            this.lTrans.setValue("Hungarian", "currentToolStripMenuItem", "Normál");
            this.lTrans.setValue("Hungarian", "batteryToolStripMenuItem", "Akkumulátor tartósteszt");
            this.lTrans.setValue("Hungarian", "signalDeviceToolStripMenuItem", "Induktív CKP/CMP jeladó");
            this.lTrans.setValue("Hungarian", "generatorToolStripMenuItem", "Generátor");


            this.lTrans.setValue("Hungarian", "lblID", "Azonosító");
            this.lTrans.setValue("Hungarian", "lblName", "Név");
            this.lTrans.setValue("Hungarian", "lblKm", "KM");
            this.lTrans.setValue("Hungarian", "lblBatt", "akku");
            // Same three bands and Environment.NewLine joins as the English value, with translated
            // verdicts.
            this.lTrans.setValue("Hungarian", "lblRbattInfo", "3-10 mOhm: Jó" + Environment.NewLine + "10-15 mOhm: Megfelelő" + Environment.NewLine + "16+ mOhm: Cserére szorul");

            this.lTrans.setValue("Hungarian", "doyouwanttosaveit", "Szeretné menteni?");
            this.lTrans.setValue("Hungarian", "unsavedmeasure", "Nincs elmentve a mérés");
            this.lTrans.setValue("Hungarian", "unplugged", "Nincs csatlakoztatva az eszköz");

            this.lTrans.setValue("Hungarian", "hpa", "hPa");
            this.lTrans.setValue("Hungarian", "inhg", "inHg");
            this.lTrans.setValue("Hungarian", "bar", "bar");
            this.lTrans.setValue("Hungarian", "psi", "psi");
            this.lTrans.setValue("Hungarian", "atm", "atm");

            this.lTrans.setValue("Hungarian", "hpa_long", "Hectopaszkál");
            this.lTrans.setValue("Hungarian", "inhg_long", "Higanyhüvelyk");
            this.lTrans.setValue("Hungarian", "bar_long", "Bar");
            this.lTrans.setValue("Hungarian", "psi_long", "Font per négyzetinch");
            this.lTrans.setValue("Hungarian", "atm_long", "Atmoszféra [standard]");


            this.lTrans.setValue("Hungarian", "PartnerBoxBoxTitle", "Tulajdonos és motor");
            this.lTrans.setValue("Hungarian", "labelPBOwnerTitle", "Tulajdonos");
            this.lTrans.setValue("Hungarian", "labelPBOwner", "Tulajdonos neve");
            this.lTrans.setValue("Hungarian", "labelPBPhone", "Telefon");
            this.lTrans.setValue("Hungarian", "labelPBEmail", "E-Mail cím");
            this.lTrans.setValue("Hungarian", "labelPBAddress", "Postai cím");
            this.lTrans.setValue("Hungarian", "labelPBBikeTitle", "Motorkerékpár");
            this.lTrans.setValue("Hungarian", "labelPBManufacturer", "Gyártó");
            this.lTrans.setValue("Hungarian", "labelPBModel", "Modell");
            this.lTrans.setValue("Hungarian", "labelPBYear", "Gyártási év");
            this.lTrans.setValue("Hungarian", "labelPBNumberplate", "Rendszám");
            this.lTrans.setValue("Hungarian", "labelPBFrameno", "Váz száma");


            this.lTrans.setValue("Hungarian", "CompanyBoxBoxTitle", "Cégadatok");
            this.lTrans.setValue("Hungarian", "labelCTitle", "Cég elérhetősége");
            this.lTrans.setValue("Hungarian", "labelCCompany", "Cégnév");
            this.lTrans.setValue("Hungarian", "labelCStreet", "Utca");
            this.lTrans.setValue("Hungarian", "labelCZIP", "Irányítószám");
            this.lTrans.setValue("Hungarian", "labelCCity", "Település");
            this.lTrans.setValue("Hungarian", "labelCPhone", "Telefonszám");
            this.lTrans.setValue("Hungarian", "labelCEmail", "E-Mail");
            this.lTrans.setValue("Hungarian", "labelCWeb", "Weboldal");

            this.lTrans.setValue("Hungarian", "UnitBoxBoxTitle", "Egységek");
            this.lTrans.setValue("Hungarian", "labelUBTitle", "Válasszon mértékegységet");


            this.lTrans.setValue("Hungarian", "labelATitle", "A termékről");
            this.lTrans.setValue("Hungarian", "labelAAddr1", "Sample Devices Co.");
            this.lTrans.setValue("Hungarian", "labelAAddr2", "Example Street 1.");
            this.lTrans.setValue("Hungarian", "labelAAddr3", "Sampletown");
            this.lTrans.setValue("Hungarian", "labelAAddr4", "0000");
            this.lTrans.setValue("Hungarian", "labelAAddr5", "Hungary");
            this.lTrans.setValue("Hungarian", "labelAEmail", "support@devices.example");
            this.lTrans.setValue("Hungarian", "labelASResources", "Ikonok: flaticon.com by Freepik");
            this.lTrans.setValue("Hungarian", "labelASFonts", "Betűk: Google, LarsenWork");

            this.lTrans.setValue("Hungarian", "Time", "Idő");
            this.lTrans.setValue("Hungarian", "Pressure", "Nyomás");

            // The key matches the English entry letter for letter, double t included.
            this.lTrans.setValue("Hungarian", "canttsetMaster", "Láthatatlan szenzor nem lehet master!");
            this.lTrans.setValue("Hungarian", "fileloaded", " betöltve. Nyomja meg a lejátszás gombot!");
            this.lTrans.setValue("Hungarian", "imageStored", "Kép letárolva");
            this.lTrans.setValue("Hungarian", "takeaphoto", "Először készítsen fotót!");
            // As in English, the key includes the colon and the value keeps its trailing space.
            this.lTrans.setValue("Hungarian", "saved:", "Mentve: ");
            this.lTrans.setValue("Hungarian", "missingpartnerormotorbikedata", "Hiányzó partner / jármű adat");
            this.lTrans.setValue("Hungarian", "mastersensorturnoffdisabled", "Master szenzort nem lehet kikapcsolni");

            // Placed after the message keys here rather than beside Time and Pressure as in
            // English; its \n break matches the English value.
            this.lTrans.setValue("Hungarian", "PrintFail", "Nem adott minden adat a fordításhoz \n Szükséges: mérési eredmény, motorkerékpár adatai, cég adatai, két mérési kép");


            #region Home
            // The Hungarian Home region sets the same keys as the English one, in a different
            // order that starts with the headings instead of the buttons.
            this.lTrans.setValue("Hungarian", "htHeadingL1", "Érzékenység");
            this.lTrans.setValue("Hungarian", "htHeadingL2", "Mester");
            this.lTrans.setValue("Hungarian", "lblSensitivity", "Alapértelm.");
            // The Start and Stop captions are identical to the English values.
            this.lTrans.setValue("Hungarian", "btnDump", "Start");
            this.lTrans.setValue("Hungarian", "btnHalt", "Stop");
            this.lTrans.setValue("Hungarian", "btnSave", "Mentés");
            this.lTrans.setValue("Hungarian", "btnPrint", "Nyomtat");
            this.lTrans.setValue("Hungarian", "btnNuller", "0");
            this.lTrans.setValue("Hungarian", "btnOpen", "Megnyit");
            this.lTrans.setValue("Hungarian", "htHeadingXL1", "Min:");
            this.lTrans.setValue("Hungarian", "htHeadingXL2", "Max:");
            this.lTrans.setValue("Hungarian", "htHeadingXL3", "Átl:");
            // The same twelve zero-valued readout keys as in the English block.
            this.lTrans.setValue("Hungarian", "lblS1Min", "0");
            this.lTrans.setValue("Hungarian", "lblS2Min", "0");
            this.lTrans.setValue("Hungarian", "lblS3Min", "0");
            this.lTrans.setValue("Hungarian", "lblS4Min", "0");
            this.lTrans.setValue("Hungarian", "lblS1Max", "0");
            this.lTrans.setValue("Hungarian", "lblS2Max", "0");
            this.lTrans.setValue("Hungarian", "lblS3Max", "0");
            this.lTrans.setValue("Hungarian", "lblS4Max", "0");
            this.lTrans.setValue("Hungarian", "lblS1AVG", "0");
            this.lTrans.setValue("Hungarian", "lblS2AVG", "0");
            this.lTrans.setValue("Hungarian", "lblS3AVG", "0");
            this.lTrans.setValue("Hungarian", "lblS4AVG", "0");

            this.lTrans.setValue("Hungarian", "htHeadingXL4", "Keverék állítás");
            this.lTrans.setValue("Hungarian", "htHeadingL3", "Aktuális ford.");
            this.lTrans.setValue("Hungarian", "htHeadingL4", "Delta ford.");

            this.lTrans.setValue("Hungarian", "lblTimeScope", "Időablak:");
            this.lTrans.setValue("Hungarian", "lblMode", "Mód:");
            #endregion


            #region menu
            // The Hungarian menu region covers the same key set as the English menu region.
            this.lTrans.setValue("Hungarian", "fileToolStripMenuItem", "Fájl");
            this.lTrans.setValue("Hungarian", "settingsToolStripMenuItem", "Beállítások");
            this.lTrans.setValue("Hungarian", "helpToolStripMenuItem", "Segítség");
            this.lTrans.setValue("Hungarian", "openToolStripMenuItem", "Megnyitás");
            this.lTrans.setValue("Hungarian", "saveToolStripMenuItem", "Mérés mentése");
            this.lTrans.setValue("Hungarian", "saveResultsAsPDFToolStripMenuItem", "Exportálás PDF-be");
            this.lTrans.setValue("Hungarian", "printReportToolStripMenuItem", "Mérés nyomtatása");

            this.lTrans.setValue("Hungarian", "exitToolStripMenuItem", "Kilépés");
            this.lTrans.setValue("Hungarian", "ownerAndBikeToolStripMenuItem", "Tulajdonos és motor");

            this.lTrans.setValue("Hungarian", "unitsToolStripMenuItem", "Mértékegységek");
            this.lTrans.setValue("Hungarian", "languageToolStripMenuItem", "Nyelvek");

            this.lTrans.setValue("Hungarian", "userToolStripMenuItem", "Felhasználó");
            this.lTrans.setValue("Hungarian", "companyDataToolStripMenuItem", "Cégem címe");

            this.lTrans.setValue("Hungarian", "aboutThisSoftwareToolStripMenuItem", "A szoftverről");
            this.lTrans.setValue("Hungarian", "aboutTheHardwareToolStripMenuItem", "A hardverről");
            this.lTrans.setValue("Hungarian", "partnerDataToolStripMenuItem", "Partner és jármű adat");
            this.lTrans.setValue("Hungarian", "setNullStateToolStripMenuItem", "Nulla állapot beállítása");

            this.lTrans.setValue("Hungarian", "printToolStripMenuItem", "Nyomtatás");

            this.lTrans.setValue("Hungarian", "aboutUsToolStripMenuItem", "Rólunk");
            this.lTrans.setValue("Hungarian", "manualToolStripMenuItem", "Felhasználói kézikönyv");
            #endregion



        }

    }
}
