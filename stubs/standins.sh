# Stand-ins for what the asset viewer finds on a server's machine, for this run only. Source it:
#   . stubs/standins.sh
# It starts the database stand-in (idrs-db.sh), lays out the server's installation folder
# (Ss_Lib, with ss_info.xml and its icons) in the run's folder, and writes the registry values
# that point at both (SmartSystemPath, SQLInstance) into a Mono registry folder of the run's own.
export ASSETVIEWER_RUN="${ASSETVIEWER_RUN:-/tmp/assetviewer}"
export MONO_REGISTRY_PATH="$ASSETVIEWER_RUN/registry" MONO_IOMAP=all
stubs_dir="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
bash "$stubs_dir/idrs-db.sh" start || return 1
mkdir -p "$ASSETVIEWER_RUN/SmartSystem/Ss_Lib/Tools/Asset Viewer"
cp -r "$stubs_dir/Ss_Lib/Icons" "$ASSETVIEWER_RUN/SmartSystem/Ss_Lib/"
mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/software/intermec/smartsystem"
cat > "$MONO_REGISTRY_PATH/LocalMachine/software/intermec/smartsystem/values.xml" <<VALUES
<values><value name="SmartSystemPath" type="string">$ASSETVIEWER_RUN/SmartSystem/</value><value name="SQLInstance" type="string">$ASSETVIEWER_RUN/mysqld.sock</value></values>
VALUES
