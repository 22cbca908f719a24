# Environment for running PALIDIN's programs against the local stand-ins (source it after `bash stubs/setup.sh`).
PALIDIN_STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
export PALIDIN_STUBS
case ":$PATH:" in *":$PALIDIN_STUBS/bin:"*) ;; *) export PATH="$PALIDIN_STUBS/bin:$PATH" ;; esac
export PALIDIN_WINLOG="${PALIDIN_WINLOG:-$PALIDIN_STUBS/run/windows-commands.log}"
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$PALIDIN_STUBS/run/registry}"
export PALIDIN_STUB_DATA="${PALIDIN_STUB_DATA:-$PALIDIN_STUBS/run/data}"
# Blob storage stand-in (Azurite): account = first label of the host name; keys are the stand-in's own.
export PALIDIN_LOGS_ACCOUNT=logs PALIDIN_LOGS_KEY=cGFsaWRpbi1zdGFuZC1pbi1sb2dzLWtleQ==
export PALIDIN_LOGSTORAGE_ACCOUNT=logstorage PALIDIN_LOGSTORAGE_KEY=cGFsaWRpbi1zdGFuZC1pbi1sb2dzdG9yYWdlLWtleQ==
export AZURITE_ACCOUNTS="logs:$PALIDIN_LOGS_KEY;logstorage:$PALIDIN_LOGSTORAGE_KEY"
